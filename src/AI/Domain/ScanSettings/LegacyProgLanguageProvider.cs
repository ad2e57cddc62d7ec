using System;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.PmTaint;

namespace AI.Domain.ScanSettings
{
    public class LegacyProgLanguageProvider : ILegacyProgLanguageProvider
    {
        /// <summary>
        /// The group of one language: C# goes to the combined C#/VB group, VB alone to its own.
        /// </summary>
        public LegacyProgrammingLanguageGroup GetLegacyProgrammingLanguageGroup(ProgrammingLanguages language) =>
            language.ToLegacyProgrammingLanguageGroups().FirstOrDefault();

        /// <summary>
        /// Every language the engines take, which a new project's codebase is searched for.
        /// </summary>
        public ProgrammingLanguages GetSupportedCodebaseLanguages() =>
            Enum.GetValues<LegacyProgrammingLanguageGroup>().ToProgrammingLanguages();
    }
}
