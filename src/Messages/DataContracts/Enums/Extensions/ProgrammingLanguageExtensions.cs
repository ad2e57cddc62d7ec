using System;
using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.Enums.Extensions
{
    public static class ProgrammingLanguageExtensions
    {
        /// <summary>
        /// The group that bears the language's name, ignoring case; a language with no group of its
        /// own is refused.
        /// </summary>
        public static ProgrammingLanguageGroup ToProgrammingLanguageGroup(this ProgrammingLanguage language)
        {
            if (Enum.TryParse(language.ToString(), true, out ProgrammingLanguageGroup group))
            {
                return group;
            }

            throw new NotSupportedException($"Programming language {language} has no language group.");
        }
    }
}
