/*
 * The Pygrep section: a rules folder path and custom parameters.
 */
namespace AI.Domain.SettingsFile;

public sealed class PygrepSettingsFile
{
    public string RulesDirPath { get; set; }
    public string CustomParameters { get; set; }
}
