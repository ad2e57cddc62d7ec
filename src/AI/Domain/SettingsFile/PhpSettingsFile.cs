/*
 * The Php section: custom parameters, a public-analysis switch and a dependency-download switch.
 */
namespace AI.Domain.SettingsFile;

public sealed class PhpSettingsFile
{
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
    public bool DownloadDependencies { get; set; }
}
