using System;

namespace AI.Domain.Branch
{
    /// <summary>
    /// What creating a project creates: the project and its first branch.
    /// </summary>
    public class ProjectWithBranchCreationResult
    {
        public Guid ProjectId { get; set; }

        public Guid BranchId { get; set; }
    }
}
