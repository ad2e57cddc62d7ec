/*
 * Notification carrying the id of a removed project. The one-argument constructor creates a fresh
 * Guid message id. The two-argument constructor restores a received id during deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectRemovedMessage : BroadcastMessage
    {
        public ProjectRemovedMessage(Guid projectId)
            : this(Guid.NewGuid(), projectId) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectRemovedMessage(Guid id, Guid projectId)
            : base(id)
        {
            ProjectId = projectId;
        }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
