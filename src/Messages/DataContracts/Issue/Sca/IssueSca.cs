using System.Collections.Generic;

namespace Messages.DataContracts.Issue.Sca
{
    /// <summary>
    /// A vulnerable component that the code reaches: a fingerprint finding with its entry point and
    /// stack trace.
    /// </summary>
    public class IssueSca : IssueFingerprintSca
    {
        public TextSegment EntryPoint { get; set; }

        public IReadOnlyCollection<TextSegment> StackTrace { get; set; }
    }
}
