// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

/// <summary>
/// The values of one attribute of an entry, as text.
/// </summary>
public class LdapAttribute
{
    public LdapAttribute(string[] values)
    {
        StringValueArray = values;
    }

    /// <summary>
    /// The first value; null when the attribute has none.
    /// </summary>
    public string StringValue => StringValueArray.Length > 0 ? StringValueArray[0] : null;

    public string[] StringValueArray { get; }
}
