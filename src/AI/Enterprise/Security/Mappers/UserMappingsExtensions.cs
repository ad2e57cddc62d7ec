/*
 * Flattens user mapping entries into one array of comma-separated values.
 */
using AI.Enterprise.Security.Settings;
using AI.Domain.ExternalAuth.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AI.Enterprise.Security.Mappers
{
    /// <summary>
    /// Utility methods for <see cref="UserMappingModel"/>.
    /// </summary>
    public static class UserMappingsExtensions
    {
        /// <summary>
        /// Null or empty fields keeps every mapping; blank values are skipped; all whitespace is
        /// removed before splitting, so "a, b ,c" gives a, b, c, while "a,,b" keeps an empty entry.
        /// </summary>
        public static string[] GetMappingValues(this IEnumerable<UserMappingModel> userMappings, params UserMappingFieldType[] fields)
            => userMappings
               .Where(x => fields == null || fields.Length == 0 || fields.Any(y => y == x.Field))
               .Where(x => !string.IsNullOrWhiteSpace(x.Value))
               .SelectMany(x => Regex.Replace(x.Value, @"\s", "", RegexOptions.Compiled).Split(','))
               .ToArray();


    }
}
