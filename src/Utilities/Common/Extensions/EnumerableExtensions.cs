using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Utilities.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();

        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();

        public static IReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source) => source.ToArray();

        /// <summary>
        /// SequenceEqual that accepts a null on either side: two nulls are equal, one null is not.
        /// </summary>
        public static bool SafeSequenceEqual<T>(this IEnumerable<T> source, IEnumerable<T> other)
            => source == null ? other == null : other != null && source.SequenceEqual(other);

        /// <summary>
        /// Runs the selector for every item at once and gives the results in the items' order.
        /// </summary>
        public static async Task<IReadOnlyCollection<TResult>> SelectWhenAll<T, TResult>(this IEnumerable<T> source,
            Func<T, CancellationToken, Task<TResult>> selector, CancellationToken cancellationToken = default)
            => await Task.WhenAll(source.Select(x => selector(x, cancellationToken)));
    }
}
