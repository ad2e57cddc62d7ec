/*
 * The Sca section: custom parameters and whether a dependency graph is built.
 */
namespace AI.Domain.SettingsFile;

public sealed class ScaSettingsFile
{
    public string CustomParameters { get; set; }
    public bool BuildDependenciesGraph { get; set; }
}
