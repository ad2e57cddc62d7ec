using System;

namespace Utilities.Common.Extensions
{
    public static class EquatableExtensions
    {
        /// <summary>
        /// Equals that accepts a null on either side: two nulls are equal, one null is not.
        /// </summary>
        public static bool SafeEquals<T>(this T value, T other)
            where T : class, IEquatable<T>
            => value is null ? other is null : value.Equals(other);
    }
}
