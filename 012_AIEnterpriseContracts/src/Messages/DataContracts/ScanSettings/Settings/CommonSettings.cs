using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanSettings.Settings
{
    /// <summary>
    /// Settings that every language shares.
    /// </summary>
    public class CommonSettings
    {
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        public string Site { get; set; }

        public ScanAppType ScanAppType { get; set; }
    }
}
