/*
 * Broadcast message naming a project and one of its branches. The short constructor mints a random
 * Id, and the JSON constructor restores an existing one. MessagePack keys 1 and 2 follow the base
 * Id at key 0, so renumbering them breaks existing payloads.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Branch
{
    [MessagePackObject]
    public class BranchCreatedMessage : BroadcastMessage
    {
        public BranchCreatedMessage(Guid projectId, Guid branchId)
            : this(Guid.NewGuid(), projectId, branchId)
        {
        }

        [Newtonsoft.Json.JsonConstructor]
        public BranchCreatedMessage(Guid id,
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
