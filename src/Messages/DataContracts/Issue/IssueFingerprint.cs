using System.Collections.Generic;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A known vulnerable component found by its fingerprints.
    /// </summary>
    public class IssueFingerprint : IssueStaticBase
    {
        public string ComponentName { get; set; }

        public string ComponentVersion { get; set; }

        public IReadOnlyCollection<string> FingerprintIds { get; set; }
    }
}
