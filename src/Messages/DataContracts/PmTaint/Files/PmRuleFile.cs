using AI.Domain.Issue;

namespace Messages.DataContracts.PmTaint.Files
{
    /// <summary>
    /// A rule as an exported rules file holds it: its languages one by one.
    /// </summary>
    public class PmRuleFile
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ProgrammingLanguages[] ProgrammingLanguages { get; set; }

        public DataFormat? DataFormat { get; set; }

        public string FilenameWildcard { get; set; }

        public string Value { get; set; }

        public IssueLevel? Level { get; set; }

        public string ContactInfo { get; set; }

        public PmRuleVulnTypeFile VulnerabilityType { get; set; }
    }
}
