// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

/// <summary>
/// A search reference (RFC 4511 4.5.3) that was not followed: the entries are on another server.
/// </summary>
public class LdapReferralException : LdapException
{
    public const int Referral = 10;

    public LdapReferralException(string message)
        : base(message, Referral)
    {
    }
}
