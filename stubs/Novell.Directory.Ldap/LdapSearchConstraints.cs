// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

public class LdapSearchConstraints
{
    /// <summary>
    /// Follow the referrals the server answers with (libldap follows them).
    /// </summary>
    public bool ReferralFollowing { get; set; }

    /// <summary>
    /// The most entries the server returns; 0 means no limit of this client's own.
    /// </summary>
    public int MaxResults { get; set; }
}
