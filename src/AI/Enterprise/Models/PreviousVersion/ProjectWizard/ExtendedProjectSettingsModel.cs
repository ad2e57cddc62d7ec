/*
 * Wraps previous-version common project settings with temporary and has-sources flags, and carries
 * the full BlackBoxSettingsModel rather than the base model used in BaseProjectSettingsModel.
 */
using AI.Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings.BlackBox;

using System;

namespace AI.Enterprise.Models.PreviousVersion.ProjectWizard
{
    [Obsolete]
    public class ExtendedProjectSettingsModel
    {
        public bool IsTemp { get; set; }

        public bool HasSources { get; set; }

        public ProjectSettingsUpdatedModel CommonSettings { get; set; }

        public BlackBoxSettingsModel BlackBoxSettings { get; set; }
    }
}
