/*
 * Holds one flag telling whether the target includes submodules.
 */
namespace AI.Enterprise.Models.ProjectWizard;

public sealed class SourceControlTargetEnvironmentModel
{
    public bool IncludesSubmodules { get; set; }
}
