/*
 * Holds source control collection, project, branch and a submodule flag.
 */
namespace AI.Enterprise.Models.ProjectWizard;

public class SourceControlSettingsModel
{
  public string? ProjectCollection { get; set; }
  public string? Project { get; set; }
  public string? Branch { get; set; }
  public bool IncludesSubmodules { get; set; }
}
