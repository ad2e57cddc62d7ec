// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

/// <summary>
/// A connection to an LDAP server: bind as a DN, then search.
/// </summary>
public interface ILdapConnection : IDisposable
{
    void Bind(string dn, string passwd);

    ILdapSearchResults Search(string @base, int scope, string filter, string[] attrs, bool typesOnly, LdapSearchConstraints cons);
}
