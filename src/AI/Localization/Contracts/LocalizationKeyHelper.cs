using System;
using System.Text.RegularExpressions;

namespace AI.Localization.Contracts
{
    /// <summary>
    /// Generates localization keys based on arguments.
    /// </summary>
    public static class LocalizationKeyHelper
    {
        /// <summary>
        /// Normalize given key.
        /// </summary>    
        public static string Normalize(string key)
        {
            // The camel-case split must run before uppercasing, because after it no
            // lowercase-to-uppercase break is left to detect.
            var note = _camelCaseNormalizeRegex.Replace(key, "_$1").ToUpperInvariant();
            note = _specialSymbolNormalizeRegex.Replace(note, "_").Trim('_');

            return note;
        }

        /// <summary>
        /// Normalize dots, spaces and CamelCase to underscore UPPER texts
        /// and generate a localization key with prefix.
        /// </summary>
        public static string Get(string prefix, string function, bool normalize = true)
        {
            string args = function;

            if (normalize)
            {
                args = _camelCaseNormalizeRegex.Replace(args, "_$1");
                args = _specialSymbolNormalizeRegex.Replace(args, "_").Trim('_');
            }

            // The prefix is not normalized. For example, ("menu", "saveFile2") gives
            // "MENU__SAVE_FILE_2".
            return (!string.IsNullOrWhiteSpace(prefix) ? prefix + "__" + args : args).ToUpperInvariant();
        }

        /// <summary>
        /// Marks an uppercase letter after a non-uppercase, non-underscore character, or a digit
        /// run after a non-digit, non-underscore character, but never at the first character.
        /// </summary>
        static readonly Regex _camelCaseNormalizeRegex = new Regex(@"(?<=.)((?<=[^A-Z_])[A-Z]|(?<=[^_0-9])\d+)", RegexOptions.Compiled);
        static readonly Regex _specialSymbolNormalizeRegex = new Regex(@"([^a-zA-Z0-9]+|_)+", RegexOptions.Compiled);
    }
}
