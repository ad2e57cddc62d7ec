/*
 * Broadcast message announcing that a project's sources were deleted; it can be serialized by both
 * MessagePack and Newtonsoft.Json.
 */
using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.FileContent.Queue
{
    [MessagePackObject]
    public sealed class ProjectSourceDeletedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public ProjectSourceDeletedMessage(Guid projectId) : this(id: Guid.NewGuid(), projectId)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the id from the
        /// payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceDeletedMessage(Guid id, Guid projectId) : base(id) =>
            ProjectId = projectId;
    }
}
