/*
 * Null and whitespace checks usable as extension calls, plus a null-accepting,
 * culture-independent, case-sensitive equality.
 */
namespace Utilities.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool OrdinalEquals(this string value, string other) => string.Equals(value, other, System.StringComparison.Ordinal);
    }
}
