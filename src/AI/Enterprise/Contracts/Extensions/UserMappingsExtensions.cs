/*
 * Collects the values of user mappings for selected fields and splits each value on commas into
 * separate entries.
 */
using AI.Enterprise.Security.Settings;
using System;
using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AI.Enterprise.Contracts.Extensions
{
    public static class UserMappingsExtensions
    {
        public static string[] GetMappingValues(this IEnumerable<UserMapping> userMappings,
               params UserMappingFieldType[] fields)
        {
            // A null or empty field list selects every mapping. Whitespace is stripped before
            // splitting, so "a, b ,c" yields a, b and c, while "a,,b" yields an empty entry
            // between them.
            return userMappings.Where(x => fields == null ||
                                    fields.Length == 0 ||
                                    fields.Any(y => y == x.Field))
                                    .Where(x => !String.IsNullOrWhiteSpace(x.Value))
                                    .SelectMany(x => Regex.Replace(x.Value, @"\s", "",RegexOptions.Compiled).Split(','))
                      .ToArray();
        }
    }
}
