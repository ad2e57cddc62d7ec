using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace AI.Enterprise.API.Client.Helpers;

internal static class QueryHelper
{
    /// <summary>
    /// Appends each pair with key and value URL-encoded, keeping any fragment at the end. For
    /// example "/a?x=1#top" with ("b", "c d") gives "/a?x=1&amp;b=c+d#top". An empty sequence
    /// returns the uri unchanged.
    /// </summary>
    public static string AddQueryString(string uri, IEnumerable<KeyValuePair<string, string>> queryString)
    {
        ArgumentNullException.ThrowIfNull(uri, nameof(uri));
        ArgumentNullException.ThrowIfNull(queryString, nameof(queryString));

        var anchorIndex = uri.IndexOf('#');
        var uriToBeAppended = uri;
        var anchorText = "";

        // If there is an anchor, then the query string must be inserted before its first occurrence.
        if (anchorIndex != -1)
        {
            anchorText = uri[anchorIndex..];
            uriToBeAppended = uri[..anchorIndex];
        }

        // If there is any query string, then it continues from where it is after adding '&'.
        var hasQuery = uriToBeAppended.IndexOf('?') != -1;

        var sb = new StringBuilder();
        sb.Append(uriToBeAppended);
        foreach (var parameter in queryString)
        {
            sb.Append(hasQuery ? '&' : '?');
            sb.Append(HttpUtility.UrlEncode(parameter.Key));
            sb.Append('=');
            sb.Append(HttpUtility.UrlEncode(parameter.Value));
            // After the first pair, every later pair is joined with '&'.
            hasQuery = true;
        }

        // Append the fragment identifier part of the URI if present.
        sb.Append(anchorText);

        return sb.ToString();
    }
}
