// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
using System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap;

/// <summary>
/// One entry a search found: its DN and the attributes the search asked for.
/// </summary>
public class LdapEntry
{
    private readonly SearchResultEntry _entry;

    internal LdapEntry(SearchResultEntry entry)
    {
        _entry = entry;
    }

    public string Dn => _entry.DistinguishedName;

    /// <summary>
    /// The attribute of that name (names are matched ignoring case); null when the entry has none.
    /// </summary>
    public LdapAttribute GetAttribute(string attrName)
    {
        var attribute = _entry.Attributes[attrName];
        return attribute == null
            ? null
            : new LdapAttribute((string[])attribute.GetValues(typeof(string)));
    }
}
