/*
 * Collects comma-separated values from user mappings, optionally only for the given field types;
 * passing null or no fields selects every mapping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Contracts.Extensions;

public static class UserMappingsExtensions
{
    /// <summary>
    /// Example: the values " a, b ,c" and "d" give a, b, c, d once whitespace is removed, while
    /// "a,,b" keeps an empty entry. Blank values are skipped.
    /// </summary>
    public static string[] GetMappingValues(
        this IEnumerable<UserMapping> userMappings,
        params UserMappingFieldType[] fields)
        => userMappings
           .Where(x => fields == null || fields.Length == 0 || fields.Any(y => y == x.Field))
           .Where(x => !string.IsNullOrWhiteSpace(x.Value))
           .SelectMany(x => Regex.Replace(x.Value, @"\s", "", RegexOptions.Compiled).Split(','))
           .ToArray();
}
