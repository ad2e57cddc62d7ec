using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.PmTaint;

namespace AI.Domain.ScanSettings
{
    /// <summary>
    /// The languages the scan engines take, told in the language groups of the older project
    /// settings.
    /// </summary>
    public interface ILegacyProgLanguageProvider
    {
        LegacyProgrammingLanguageGroup GetLegacyProgrammingLanguageGroup(ProgrammingLanguages language);

        ProgrammingLanguages GetSupportedCodebaseLanguages();
    }
}
