/*
 * The Java section of the settings file. The JDK Version passes through JavaVersionsConverter; the
 * other fields are plain strings and switches for parameters, unpacking user packages and their
 * prefixes, downloading dependencies, and a dependencies path.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;

namespace AI.Domain.SettingsFile;

public sealed class JavaSettingsFile
{
    public string Parameters { get; set; }

    /// <summary>
    /// Written as "8", "11", "17" or "21".
    /// </summary>
    [JsonConverter(typeof(Serialization.JavaVersionsConverter))]
    public JavaVersions Version { get; set; }
    public bool UnpackUserPackages { get; set; }
    public string UserPackagePrefixes { get; set; }
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
    public bool DownloadDependencies { get; set; }
    public string DependenciesPath { get; set; }
}
