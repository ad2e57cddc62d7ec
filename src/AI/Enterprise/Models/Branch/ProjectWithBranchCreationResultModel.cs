/*
 * The ids returned after creating a project together with its branch.
 */
using System;

namespace AI.Enterprise.Models.Branch
{
    public class ProjectWithBranchCreationResultModel
    {
        public Guid ProjectId { get; set; }

        public Guid BranchId { get; set; }
    }
}
