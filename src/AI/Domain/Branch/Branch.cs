using System;

namespace AI.Domain.Branch
{
    /// <summary>
    /// A stored branch of a project; <see cref="SourcesSettingsId"/> points at its sources settings.
    /// </summary>
    public class Branch : BranchBase
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid SourcesSettingsId { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime? LastScanDate { get; set; }
    }
}
