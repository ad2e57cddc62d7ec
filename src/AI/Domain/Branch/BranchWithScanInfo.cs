/*
 * A branch's id and name with its optional last scan time.
 */
using System;

namespace AI.Domain.Branch
{
    public class BranchWithScanInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime? LastScanDate { get; set; }
    }
}
