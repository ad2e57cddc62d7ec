using AI.Domain.ScanSettings.Enums;

namespace Messages.Enterprise
{
    /// <summary>
    /// How a list of projects is ordered: by name, and by the given language groups.
    /// </summary>
    public class OrderingProjectParams
    {
        public string ProjectName { get; set; }

        public LegacyProgrammingLanguageGroup[] Languages { get; set; }
    }
}
