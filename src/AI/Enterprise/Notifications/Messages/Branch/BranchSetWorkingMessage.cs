/*
 * Broadcast message linking a project, a branch and a user. The three-Guid constructor draws a new
 * random Id and passes it to the four-Guid JSON constructor, which stores all values. MessagePack
 * keys run 0 for Id, then 1 to 3 for ProjectId, BranchId and UserId.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Branch
{
    [MessagePackObject]
    public class BranchSetWorkingMessage : BroadcastMessage
    {
        public BranchSetWorkingMessage(Guid projectId, Guid branchId, Guid userId)
            : this(Guid.NewGuid(), projectId, branchId, userId)
        {
        }

        [Newtonsoft.Json.JsonConstructor]
        public BranchSetWorkingMessage(Guid id,
            Guid projectId,
            Guid branchId,
            Guid userId)
            : base(id)
        {
            ProjectId = projectId;
            BranchId = branchId;
            UserId = userId;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid BranchId { get; }

        [Key(3)]
        public Guid UserId { get; }
    }
}
