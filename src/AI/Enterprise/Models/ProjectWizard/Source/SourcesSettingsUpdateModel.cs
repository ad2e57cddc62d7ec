/*
 * Adds a ScanTarget string to the shared source settings fields.
 */
namespace AI.Enterprise.Models.ProjectWizard.Source;

public sealed class SourcesSettingsUpdateModel : SourcesSettingsBaseModel
{
    public string? ScanTarget { get; set; }
}
