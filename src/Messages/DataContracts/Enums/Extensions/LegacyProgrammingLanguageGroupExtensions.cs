using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.Enums.Extensions
{
    public static class LegacyProgrammingLanguageGroupExtensions
    {
        /// <summary>
        /// The engines that analyse the code of these languages: JavaScript has its own engine
        /// (OverflowCheckJS), every other language goes to the taint engine.
        /// </summary>
        public static ScanAppType ToScanAppType(this IEnumerable<LegacyProgrammingLanguageGroup> languages)
        {
            var result = ScanAppType.None;

            foreach (var language in languages)
            {
                result |= language switch
                {
                    LegacyProgrammingLanguageGroup.None => ScanAppType.None,
                    LegacyProgrammingLanguageGroup.JavaScript => ScanAppType.OverflowCheckJS,
                    _ => ScanAppType.Taint
                };
            }

            return result;
        }
    }
}
