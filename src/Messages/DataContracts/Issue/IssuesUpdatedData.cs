using System;
using System.Collections.Generic;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// The issues of one scan whose state changed.
    /// </summary>
    public class IssuesUpdatedData
    {
        public Guid ProjectId { get; set; }

        public Guid ScanResultId { get; set; }

        public IReadOnlyCollection<IssueUpdateData> Issues { get; set; }
    }
}
