using Messages.DataContracts.SourcesSettings;

namespace AI.Domain.Branch
{
    /// <summary>
    /// A branch read together with its sources settings; either may be missing.
    /// </summary>
    public class BranchWithSourcesSettings
    {
        public Branch Branch { get; set; }

        public SourcesSettings SourcesSettings { get; set; }
    }
}
