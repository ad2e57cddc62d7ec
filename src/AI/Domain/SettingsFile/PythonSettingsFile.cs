/*
 * The Python section: custom parameters, public-analysis and dependency-download switches, and a
 * dependencies path.
 */
namespace AI.Domain.SettingsFile;

public sealed class PythonSettingsFile
{
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
    public bool DownloadDependencies { get; set; }
    public string DependenciesPath { get; set; }
}
