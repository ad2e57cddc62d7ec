/*
 * True only for a non-null sequence with at least one element.
 */
using System.Collections.Generic;
using System.Linq;

namespace AI.Common.Utils;

public static class EnumerableExtensions
{
    public static bool IsNotNullAndNotEmpty<T>(this IEnumerable<T> source) => source != null && source.Any();
}
