using System.Collections.Generic;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// An issue found by a pattern search rule, with the rule's metavariables.
    /// </summary>
    public class IssuePygrep : IssueBase
    {
        public string TargetRule { get; set; }

        public IReadOnlyCollection<MetaVar> MetaVars { get; set; }

        public string Recommendation { get; set; }

        public string Description { get; set; }
    }
}
