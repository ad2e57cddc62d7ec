using System;
using AI.Enterprise.Models.ProjectWizard;

namespace AI.Domain.Branch
{
    /// <summary>
    /// A branch of a project with when and by whom its sources last changed.
    /// </summary>
    public class BranchModel : BranchBase
    {
        public Guid Id { get; set; }

        public DateTime SourcesChangingDate { get; set; }

        public UpdaterInfoModel SourcesUpdater { get; set; }
    }
}
