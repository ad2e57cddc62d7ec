/*
 * A rule as it is read from an imported rules file. Its vulnerability type comes only as a name
 * and a description, and the languages come as an array.
 */
using AI.Domain.Issue;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Models.Configs.PmRules.Import
{
    /// <summary>
    /// A rule read from an imported rules file.
    /// </summary>
    public class ImportedPmRuleFileModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ProgrammingLanguages[] ProgrammingLanguages { get; set; }

        /// <summary>
        /// Null when the file gives no data format.
        /// </summary>
        public DataFormat? DataFormat { get; set; }

        public string FilenameWildcard { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Null when the file gives no level.
        /// </summary>
        public IssueLevel? Level { get; set; }

        public string ContactInfo { get; set; }

        public ImportedPmRuleVulnTypeFileModel VulnerabilityType { get; set; }
    }
}
