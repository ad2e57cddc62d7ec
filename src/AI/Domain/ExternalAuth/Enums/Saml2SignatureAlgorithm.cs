/*
 * Signature algorithms for SAML 2 messages: a hash paired with RSA or DSA.
 */
namespace AI.Domain.ExternalAuth.Enums
{
    public enum Saml2SignatureAlgorithm
    {
        Sha1Rsa,
        Sha256Rsa,
        Sha512Rsa,
        Sha1Dsa
    }
}
