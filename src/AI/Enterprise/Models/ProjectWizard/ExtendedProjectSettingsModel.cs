/*
 * Bundles a project's common settings and black-box settings with two flags: whether the project
 * is temporary and whether it has sources.
 */
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings.BlackBox;

namespace AI.Enterprise.Models.ProjectWizard;

public class ExtendedProjectSettingsModel
{
    public bool IsTemp { get; set; }

    public bool HasSources { get; set; }

    public ProjectSettingsUpdatedModel CommonSettings { get; set; }

    public BlackBoxSettingsModel BlackBoxSettings { get; set; }
}
