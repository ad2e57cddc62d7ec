using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.Telemetry
{
    /// <summary>
    /// Filled from the .NET or the JSA .NET settings, which have the same switches.
    /// </summary>
    public class DotNetSettingsTelemetry
    {
        public DotNetProjectType ProjectType { get; set; }

        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }

        public bool DownloadDependencies { get; set; }
    }
}
