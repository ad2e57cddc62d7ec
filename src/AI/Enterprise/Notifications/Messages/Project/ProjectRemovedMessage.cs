/*
 * Broadcast notification carrying a removed project's id and the ids of its branches. The short
 * constructor draws a new message id. Deserializers use the full constructor so the sent id is
 * kept.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    /// <summary>
    /// Represents project removed message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectRemovedMessage : BroadcastMessage
    {
        /// <summary>
        /// The branch sequence is stored without being materialized. A lazy query is enumerated
        /// only when serialized or read, and again on every read.
        /// </summary>
        public ProjectRemovedMessage(Guid projectId, IEnumerable<Guid> branchesIds)
            : this(Guid.NewGuid(), projectId, branchesIds)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The project id goes under key 1 and the branch ids under key
        /// 2.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectRemovedMessage(Guid id, Guid projectId, IEnumerable<Guid> branchesIds)
            : base(id)
        {
            ProjectId = projectId;
            BranchesIds = branchesIds;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Branches IDs.
        /// </summary>
        [Key(2)]
        public IEnumerable<Guid> BranchesIds { get; }
    }
}
