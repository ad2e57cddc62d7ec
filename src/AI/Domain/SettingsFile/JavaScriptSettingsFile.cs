namespace AI.Domain.SettingsFile;

public sealed class JavaScriptSettingsFile
{
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
    public bool DownloadDependencies { get; set; }

    /// <summary>
    /// A missing value reads as on (the mapper takes null as true).
    /// </summary>
    public bool? UseTaintAnalysis { get; set; }
    public bool? UseJsaAnalysis { get; set; }
}
