/*
 * Request body for creating a project: its settings plus a temporary-project flag.
 */
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

namespace AI.Enterprise.Models.ProjectWizard;

public class CreateProjectModel
{
    public ProjectSettingsUpdatedModel Settings { get; set; }

    public bool IsTemp { get; set; }
}
