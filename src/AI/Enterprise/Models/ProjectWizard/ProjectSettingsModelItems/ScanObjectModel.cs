/*
 * Describes the scan object: source type, optional branch, source name and repository URL, local
 * source type and the HasAiproj flag, with no JSON attributes.
 */
using Messages.DataContracts.SourcesSettings.Enums;
using Messages.DataContracts.VFS.Enums;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public sealed class ScanObjectModel
{
    public SourceType SourceType { get; set; }

    public string? BranchName { get; set; }

    public string? SourceName { get; set; }

    public LocalSourceType LocalSourceType { get; set; }

    public string? RepositoryUrl { get; set; }

    public bool HasAiproj { get; set; }
}
