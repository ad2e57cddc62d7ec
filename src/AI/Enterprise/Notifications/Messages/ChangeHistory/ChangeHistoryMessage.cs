/*
 * Broadcast message listing change-history record ids for one project branch. The constructors
 * chain downward: a single id is wrapped in a collection, a collection receives a fresh random Id,
 * and the full constructor stores everything. JSON and MessagePack deserialization both use the
 * full constructor.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ChangeHistory
{
    [MessagePackObject]
    public sealed class ChangeHistoryMessage : BroadcastMessage
    {
        /// <summary>
        /// The single id becomes a one-element array; for example, id 42 yields the collection { 42
        /// }.
        /// </summary>
        public ChangeHistoryMessage(long id, Guid projectId, Guid branchId)
            : this(new[] { id }, projectId, branchId) { }

        public ChangeHistoryMessage(IReadOnlyCollection<long> changeHistoryIds, Guid projectId, Guid branchId)
            : this(Guid.NewGuid(), changeHistoryIds, projectId, branchId) { }

        [JsonConstructor]
        [SerializationConstructor]
        public ChangeHistoryMessage(Guid id,
            IReadOnlyCollection<long> changeHistoryIds,
            Guid projectId,
            Guid branchId)
            : base(id)
        {
            // The collection reference is stored as passed, without a copy, and null is kept as
            // is. A mutable collection changed later by its caller shows those changes here.
            ChangeHistoryIds = changeHistoryIds;
            ProjectId = projectId;
            BranchId = branchId;
        }

        [Key(1)]
        public IReadOnlyCollection<long> ChangeHistoryIds { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        [Key(3)]
        public Guid BranchId { get; }
    }
}
