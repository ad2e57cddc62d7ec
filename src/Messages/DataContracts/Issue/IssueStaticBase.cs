using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Issue;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// An issue of the code analysis (not black-box or pattern search): the module and mode that
    /// found it, the function, the best place to fix and the components involved.
    /// </summary>
    public class IssueStaticBase : IssueBase
    {
        public ScanModuleType ScanModule { get; set; }

        public string ScanMode { get; set; }

        public string Function { get; set; }

        public IssueVulnerability BestPlaceToFix { get; set; }

        public VulnerableComponentModel VulnerableComponent { get; set; }

        public VulnerableScaComponentModel VulnerableScaComponent { get; set; }
    }
}
