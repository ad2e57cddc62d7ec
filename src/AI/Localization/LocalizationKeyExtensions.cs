/*
 * Caches every LK member's name once in a static dictionary, so ToMappedString returns the name by
 * lookup instead of calling ToString on each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AI.Localization
{
    public static class LocalizationKeyExtensions
    {
        private static readonly Dictionary<LK, string> _keyMappings;

        static LocalizationKeyExtensions()
        {
            _keyMappings = Enum.GetValues(typeof(LK)).Cast<LK>().ToDictionary(x => x, x => x.ToString());
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToMappedString(this LK key) => _keyMappings[key];
    }
}
