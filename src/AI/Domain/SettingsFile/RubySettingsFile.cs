/*
 * The Ruby section of the settings file: custom parameters and a public-analysis switch.
 */
namespace AI.Domain.SettingsFile;

public sealed class RubySettingsFile
{
    public string CustomParameters { get; set; }
    public bool UsePublicAnalysisMethod { get; set; }
}
