/*
 * Adds a lazy string split that yields each part as it is found and honours TrimEntries and
 * RemoveEmptyEntries.
 */
namespace AI.Common.StringUtils;

public static class StringExtensions
{
    /// <summary>
    /// Splits lazily, yielding one part at a time.
    /// </summary>
    public static IEnumerable<string> SplitToEnumerable(this string value, char[] separators, StringSplitOptions options = StringSplitOptions.None)
    {
        var start = 0;
        // Using <= runs the loop once more after a trailing separator, which yields the final
        // empty part; empty text yields a single empty part.
        while (start <= value.Length)
        {
            var end = value.IndexOfAny(separators, start);
            if (end == -1)
                end = value.Length;

            var part = value[start..end];
            if ((options & StringSplitOptions.TrimEntries) != 0)
                part = part.Trim();

            // Trimming happens first, so with both options set, parts made only of spaces are
            // dropped.
            if (part.Length > 0 || (options & StringSplitOptions.RemoveEmptyEntries) == 0)
                yield return part;

            start = end + 1;
        }
    }
}
