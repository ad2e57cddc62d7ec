using System;
using System.Collections.Generic;

namespace AI.Common
{
    /// <summary>
    /// Hash builder seeded with a fixed value, so a type's hash does not change between runs. Add
    /// folds a value in and returns the builder, so calls chain; the result converts to int.
    /// </summary>
    public struct HashCode
    {
        private const int Multiplier = -1521134295;

        private int _value;

        public HashCode(int seed)
        {
            _value = seed;
        }

        public HashCode Add<T>(T value) => Add(value, null);

        /// <summary>
        /// A null comparer uses the default one of T; a null value adds 0.
        /// </summary>
        public HashCode Add<T>(T value, IEqualityComparer<T> comparer)
        {
            var hash = value == null ? 0 : (comparer ?? EqualityComparer<T>.Default).GetHashCode(value);
            _value = unchecked(_value * Multiplier + hash);
            return this;
        }

        /// <summary>
        /// Adds text by the comparer's hash, ordinal when none is given.
        /// </summary>
        public HashCode AddText(string value, StringComparer comparer = null) => Add(value, comparer ?? StringComparer.Ordinal);

        /// <summary>
        /// Adds a count, then lets addItems fold in that many items; addItems is not called for a
        /// count of 0.
        /// </summary>
        public HashCode Add(int count, Func<HashCode, int, HashCode> addItems)
        {
            Add(count);
            return count > 0 ? addItems(this, count) : this;
        }

        /// <summary>
        /// Adds each item in order; a null sequence adds 0.
        /// </summary>
        public HashCode AddEnumerable<T>(IEnumerable<T> values)
        {
            if (values == null)
                return Add(0);

            foreach (var value in values)
                Add(value);

            return this;
        }

        public static implicit operator int(HashCode hashCode) => hashCode._value;
    }
}
