/*
 * A branch with its last scan date, null when there is none.
 */
using System;

namespace AI.Enterprise.Models.Branch
{
    public class BranchWithScanInfoModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime? LastScanDate { get; set; }
    }
}
