using System;
using AI.Domain.Issue;
using AI.Domain.PmRuleVulnTypes;

namespace Messages.DataContracts.PmTaint
{
    /// <summary>
    /// A pattern-matching rule: what it looks for (<see cref="Value"/> in files matching
    /// <see cref="FilenameWildcard"/>), in which languages, and the issue it reports.
    /// <see cref="ModifiedByUserId"/> is null when the user who changed it is gone.
    /// </summary>
    public class PmRule
    {
        public string Id { get; set; }

        public int Version { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ProgrammingLanguages ProgrammingLanguages { get; set; }

        public DataFormat? DataFormat { get; set; }

        public string FilenameWildcard { get; set; }

        public string Value { get; set; }

        public IssueLevel? Level { get; set; }

        public string ContactInfo { get; set; }

        public PmRuleVulnType VulnerabilityType { get; set; }

        public bool IsReadOnly { get; set; }

        public DateTime ModifiedDate { get; set; }

        public Guid? ModifiedByUserId { get; set; }
    }
}
