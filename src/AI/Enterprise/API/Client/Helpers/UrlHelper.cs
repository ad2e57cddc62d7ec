/*
 * Upgrades http URLs to https, matching the scheme without regard to case and returning all other
 * URLs unchanged.
 */
using System.Text.RegularExpressions;

namespace AI.Enterprise.API.Client.Helpers;

public static class UrlHelper
{    
    private const string HttpPattern = "http://";
    private const string HttpsPattern = "https://";

    public static string ReplaceToHttpsScheme(string url)
    {
        if (url.StartsWith(HttpPattern, StringComparison.OrdinalIgnoreCase))
        {
            return Regex.Replace(url, HttpPattern, HttpsPattern, RegexOptions.IgnoreCase);
        }
        
        return url;
    }
}
