/*
 * Converts SAML 2.0 signature algorithms and NameID policies between the enums used elsewhere and
 * the URI strings carried in SAML messages, in both directions. Each direction reads its own
 * static dictionary, so each pair of tables must hold the same entries or a value would map one
 * way but not back. Unknown values throw ArgumentOutOfRangeException instead of falling back to a
 * default.
 */
using System;
using System.Collections.Generic;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Mappings.Auth
{
    internal static class AuthConstantsContainer
    {
        #region Saml2
        /// <summary>
        /// A null input comes back as null, so a missing algorithm stays missing; for example
        /// Sha256Rsa yields the rsa-sha256 URI from the table below.
        /// </summary>
        internal static string MapSignAlgorithm(Saml2SignatureAlgorithm? algorithm)
        {
            if (!algorithm.HasValue)
            {
                return null;
            }

            if (!_signatureAlgorithmToString.TryGetValue(algorithm.Value, out string saml2Constant))
            {
                throw new ArgumentOutOfRangeException(nameof(algorithm), algorithm,
                    "Couldn't map Saml2 signature algorithm");
            }

            return saml2Constant;
        }

        /// <summary>
        /// Lookup uses the default string comparer, which is ordinal and case-sensitive, so the URI
        /// must match the table text exactly; a null input comes back as null.
        /// </summary>
        internal static Saml2SignatureAlgorithm? MapSignAlgorithm(string algorithm)
        {
            if (algorithm == null)
            {
                return null;
            }

            if (!_signatureAlgorithmToEnum.TryGetValue(algorithm, out Saml2SignatureAlgorithm signatureAlgorithm))
            {
                throw new ArgumentOutOfRangeException(nameof(algorithm), algorithm,
                    "Couldn't map Saml2 signature algorithm");
            }

            return signatureAlgorithm;
        }

        /// <summary>
        /// The policy is not nullable here, so each call either returns a URI or throws; an integer
        /// cast to the enum outside the four listed members ends in the throw.
        /// </summary>
        internal static string MapNameIdPolicy(Saml2NameIdPolicy policy)
        {
            if (!_nameIdPolicyToString.TryGetValue(policy, out string saml2Constant))
            {
                throw new ArgumentOutOfRangeException(nameof(policy), policy,
                    "Couldn't map Saml2 NameId policy");
            }

            return saml2Constant;
        }

        /// <summary>
        /// There is no null check, so a null policy makes Dictionary.TryGetValue throw
        /// ArgumentNullException rather than the ArgumentOutOfRangeException below.
        /// </summary>
        internal static Saml2NameIdPolicy MapNameIdPolicy(string policy)
        {
            if (!_nameIdPolicyToEnum.TryGetValue(policy, out Saml2NameIdPolicy nameIdPolicy))
            {
                throw new ArgumentOutOfRangeException(nameof(policy), policy,
                    "Couldn't map Saml2 NameId policy");
            }

            return nameIdPolicy;
        }

        /// <summary>
        /// Static readonly tables are built during type initialization, before any method above can
        /// run, so placing them after the methods is fine.
        /// </summary>
        private static readonly Dictionary<Saml2SignatureAlgorithm, string> _signatureAlgorithmToString =
            new()
            {
                { Saml2SignatureAlgorithm.Sha1Rsa, "http://www.w3.org/2000/09/xmldsig#rsa-sha1" },
                { Saml2SignatureAlgorithm.Sha256Rsa, "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256" },
                { Saml2SignatureAlgorithm.Sha512Rsa, "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512" },
                { Saml2SignatureAlgorithm.Sha1Dsa, "http://www.w3.org/2000/09/xmldsig#dsa-sha1" },
            };

        /// <summary>
        /// Inverse of the table above, so adding an algorithm means adding it to both tables.
        /// </summary>
        private static readonly Dictionary<string, Saml2SignatureAlgorithm> _signatureAlgorithmToEnum =
            new()
            {
                { "http://www.w3.org/2000/09/xmldsig#rsa-sha1", Saml2SignatureAlgorithm.Sha1Rsa },
                { "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256", Saml2SignatureAlgorithm.Sha256Rsa },
                { "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512", Saml2SignatureAlgorithm.Sha512Rsa },
                { "http://www.w3.org/2000/09/xmldsig#dsa-sha1", Saml2SignatureAlgorithm.Sha1Dsa },
            };

        private static readonly Dictionary<Saml2NameIdPolicy, string> _nameIdPolicyToString =
            new()
            {
                { Saml2NameIdPolicy.Unspecified, "urn:oasis:names:tc:SAML:2.0:nameid-format:unspecified" },
                { Saml2NameIdPolicy.Persistent, "urn:oasis:names:tc:SAML:2.0:nameid-format:persistent" },
                { Saml2NameIdPolicy.Transient, "urn:oasis:names:tc:SAML:2.0:nameid-format:transient" },
                { Saml2NameIdPolicy.EmailAddress, "urn:oasis:names:tc:SAML:2.0:nameid-format:emailAddress" },
            };

        /// <summary>
        /// Inverse of the policy table above, keyed by the exact URI text; for example the
        /// emailAddress URI must keep its capital A to match.
        /// </summary>
        private static readonly Dictionary<string, Saml2NameIdPolicy> _nameIdPolicyToEnum =
            new()
            {
                { "urn:oasis:names:tc:SAML:2.0:nameid-format:unspecified", Saml2NameIdPolicy.Unspecified },
                { "urn:oasis:names:tc:SAML:2.0:nameid-format:persistent", Saml2NameIdPolicy.Persistent },
                { "urn:oasis:names:tc:SAML:2.0:nameid-format:transient", Saml2NameIdPolicy.Transient },
                { "urn:oasis:names:tc:SAML:2.0:nameid-format:emailAddress", Saml2NameIdPolicy.EmailAddress },
            };
        #endregion
    }
}
