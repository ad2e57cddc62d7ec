// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
using System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap;

/// <summary>
/// The answer of one search: its entries, then one LdapReferralException for each search
/// reference that was not followed.
/// </summary>
internal sealed class LdapSearchResults : ILdapSearchResults
{
    private readonly SearchResponse _response;
    private int _next;

    internal LdapSearchResults(SearchResponse response)
    {
        _response = response;
    }

    public bool HasMore() => _next < _response.Entries.Count + _response.References.Count;

    public LdapEntry Next()
    {
        if (!HasMore())
        {
            throw new InvalidOperationException("No more search results");
        }

        var index = _next++;
        if (index < _response.Entries.Count)
        {
            return new LdapEntry(_response.Entries[index]);
        }

        var reference = _response.References[index - _response.Entries.Count];
        throw new LdapReferralException($"Search result reference not followed: {string.Join(" ", reference.Reference.Select(uri => uri.ToString()))}");
    }
}
