/*
 * Two flags that switch syncing of issue states and of file exclusions.
 */
namespace AI.Enterprise.Models.Configs;

public class ProjectsSyncSettingsModel
{
    public bool EnableIssuesStateSync { get; set; }
    public bool EnableFilesExclusionsSync { get; set; }
}
