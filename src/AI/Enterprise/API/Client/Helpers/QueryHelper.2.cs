/*
 * Appends encoded key/value pairs to a URI as a query string, keeping any fragment at the end.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace AI.Enterprise.API.Client.Helpers;

internal static class QueryHelper
{
    public static string AddQueryString(string uri, IEnumerable<KeyValuePair<string, string>> queryString)
    {
        ArgumentNullException.ThrowIfNull(uri);
        ArgumentNullException.ThrowIfNull(queryString);

        var anchorIndex = uri.IndexOf('#');
        var uriToBeAppended = uri;
        var anchorText = "";

        // If there is an anchor, then the query string must be inserted before its first occurrence.
        if (anchorIndex != -1)
        {
            anchorText = uri[anchorIndex..];
            uriToBeAppended = uri[..anchorIndex];
        }

        // The '?' search covers only the part before '#', so a '?' inside a fragment is ignored.
        var queryIndex = uriToBeAppended.IndexOf('?');
        var hasQuery = queryIndex != -1;

        var sb = new StringBuilder();
        sb.Append(uriToBeAppended);
        foreach (var parameter in queryString)
        {
            // The first pair opens with '?' unless a query already exists, and every later pair
            // uses '&'. For "a?x=1#top" and y="a b", the result is "a?x=1&y=a+b#top"; an empty
            // collection returns the URI unchanged.
            sb.Append(hasQuery ? '&' : '?');
            sb.Append(HttpUtility.UrlEncode(parameter.Key));
            sb.Append('=');
            sb.Append(HttpUtility.UrlEncode(parameter.Value));
            hasQuery = true;
        }

        sb.Append(anchorText);
        return sb.ToString();
    }
}
