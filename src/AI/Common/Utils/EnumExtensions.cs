using System;
using System.Linq;

namespace AI.Common.Utils;

public static class EnumExtensions
{
    /// <summary>
    /// Maps each value set in a flags enum to its legacy value, once each: CSharp | VbNet with both
    /// going to one legacy group gives that group once.
    /// </summary>
    public static TLegacy[] MapEnumCollectionToLegacy<TEnum, TLegacy>(this TEnum values, Func<TEnum, TLegacy> toLegacy)
        where TEnum : struct, Enum
    {
        return Enum.GetValues<TEnum>()
            .Where(value => Convert.ToInt64(value) != 0 && values.HasFlag(value))
            .Select(toLegacy)
            .Distinct()
            .ToArray();
    }
}
