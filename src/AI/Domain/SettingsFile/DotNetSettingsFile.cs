/*
 * One .NET section shape, used for both WindowsDotNetSettings and JsaDotNetSettings: a project
 * type written by enum name, a solution file, custom parameters and two switches.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

public sealed class DotNetSettingsFile
{
    [JsonConverter(typeof(StringEnumConverter))]
    public DotNetProjectType ProjectType { get; set; }
    public string SolutionFile { get; set; }
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
    public bool DownloadDependencies { get; set; }
}
