/*
 * The kinds of .NET project; DotNetSettingsFile writes them by name.
 */
namespace AI.Domain.ScanSettings.Enums
{
    public enum DotNetProjectType
    {
        Default,
        SolutionFile,
        WebSite
    }
}
