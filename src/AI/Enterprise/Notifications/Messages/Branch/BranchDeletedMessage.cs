/*
 * Broadcast message naming a project and one of its branches. The two-Guid constructor draws a new
 * random Id, and the three-Guid JSON constructor keeps a given Id. ProjectId and BranchId sit at
 * MessagePack keys 1 and 2.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Branch
{
    [MessagePackObject]
    public class BranchDeletedMessage : BroadcastMessage
    {
        public BranchDeletedMessage(Guid projectId, Guid branchId)
            : this(Guid.NewGuid(), projectId, branchId)
        {
        }

        [Newtonsoft.Json.JsonConstructor]
        public BranchDeletedMessage(Guid id,
            Guid projectId,
            Guid branchId)
            : base(id)
        {
            ProjectId = projectId;
            BranchId = branchId;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid BranchId { get; }
    }
}
