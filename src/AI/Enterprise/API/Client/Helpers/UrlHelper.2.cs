/*
 * Upgrades an http URL to https, matching the scheme case-insensitively.
 */
using System;
using System.Text.RegularExpressions;

namespace AI.Enterprise.API.Client.Helpers;

public static class UrlHelper
{
    private const string HttpPattern = "http://";
    private const string HttpsPattern = "https://";

    public static string ReplaceToHttpsScheme(string url)
    {
        return url.StartsWith(HttpPattern, StringComparison.OrdinalIgnoreCase)
            ? Regex.Replace(url, HttpPattern, HttpsPattern, RegexOptions.IgnoreCase)
            : url;
    }
}
