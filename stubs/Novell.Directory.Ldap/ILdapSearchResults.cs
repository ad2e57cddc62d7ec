// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

/// <summary>
/// The entries a search found, read one by one; a search reference that was not followed comes
/// out of Next as an LdapReferralException.
/// </summary>
public interface ILdapSearchResults
{
    bool HasMore();

    LdapEntry Next();
}
