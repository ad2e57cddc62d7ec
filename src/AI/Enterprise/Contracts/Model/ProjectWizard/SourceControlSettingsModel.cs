/*
 * Where a project lives inside a source-control server: optional collection and project, a
 * required branch name, and whether submodules are included.
 */
namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class SourceControlSettingsModel
    {
        public string? ProjectCollection { get; set; }
        
        public string? Project { get; set; }
        
        public string Branch { get; set; } = null!;

        public bool IncludesSubmodules { get; set; }
    }
}
