using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Moves between a flags value and the array of its single flags.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The defined single flags set in value, in ascending order; zero members are left out.
        /// </summary>
        public static T[] ToArray<T>(this T value)
            where T : struct, Enum
        {
            var bits = Convert.ToUInt64(value);
            return Enum.GetValues<T>()
                .Where(x => Convert.ToUInt64(x) is var flag && flag != 0 && (flag & (flag - 1)) == 0 && (bits & flag) == flag)
                .ToArray();
        }

        /// <summary>
        /// All the given flags combined into one value; null or empty gives zero.
        /// </summary>
        public static T ToFlag<T>(IEnumerable<T> values)
            where T : struct, Enum
        {
            var bits = values?.Aggregate(0UL, (result, x) => result | Convert.ToUInt64(x)) ?? 0UL;
            return (T)Enum.ToObject(typeof(T), bits);
        }
    }
}
