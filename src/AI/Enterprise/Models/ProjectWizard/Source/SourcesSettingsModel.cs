/*
 * Adds a change date and optional updater details to the shared source settings.
 */
using System;

namespace AI.Enterprise.Models.ProjectWizard.Source;

public sealed class SourcesSettingsModel : SourcesSettingsBaseModel
{
    public DateTime ChangingDate { get; set; }

    public UpdaterInfoModel? Updater { get; set; }
}
