/*
 * Init-only pair of an optional target environment and branch name.
 */
namespace AI.Enterprise.Models.ProjectWizard;

public sealed class SourceControlTargetModel
{
    public SourceControlTargetEnvironmentModel? TargetEnvironment { get; init; }
    
    public string? Branch { get; init; }
}
