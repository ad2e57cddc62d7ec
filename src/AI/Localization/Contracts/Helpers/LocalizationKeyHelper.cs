/*
 * Builds resource keys from identifiers. It splits camel case and digit runs with underscores,
 * collapses other symbols into single underscores and upper-cases the result.
 */
using System.Text.RegularExpressions;


namespace AI.Localization.Contracts.Helpers;

public static class LocalizationKeyHelper
{
    /// <summary>
    /// Puts '_' before a capital not preceded by a capital or '_', and before a digit run not
    /// preceded by '_' or a digit; the first character is never prefixed. For example, getUserName2
    /// becomes get_User_Name_2.
    /// </summary>
    private static readonly Regex _camelCaseNormalizeRegex = new Regex("(?<=.)((?<=[^A-Z_])[A-Z]|(?<=[^_0-9])\\d+)", RegexOptions.Compiled);

    /// <summary>
    /// Collapses each run of non-alphanumerics, underscores included, to one '_'.
    /// </summary>
    private static readonly Regex _specialSymbolNormalizeRegex = new Regex("([^a-zA-Z0-9]+|_)+", RegexOptions.Compiled);

    public static string Normalize(string key)
    {
        var internalKey = _camelCaseNormalizeRegex.Replace(key, "_$1").ToUpperInvariant();
        internalKey = _specialSymbolNormalizeRegex.Replace(internalKey, "_").Trim('_');
        return internalKey;
    }

    public static string Get(string prefix, string function, bool normalize = true)
    {
        var internalFunction = function;

        if (normalize)
        {
            internalFunction = _camelCaseNormalizeRegex.Replace(internalFunction, "_$1");
            internalFunction = _specialSymbolNormalizeRegex.Replace(internalFunction, "_").Trim('_');
        }

        // The prefix is only upper-cased and joined with a double underscore: 'Menu' plus
        // 'openFile' gives MENU__OPEN_FILE.
        var result = !string.IsNullOrWhiteSpace(prefix) ? $"{prefix}__{internalFunction}" : internalFunction;
        return result.ToUpperInvariant();
    }
}
