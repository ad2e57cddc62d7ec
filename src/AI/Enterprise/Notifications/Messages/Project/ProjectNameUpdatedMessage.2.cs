/*
 * Notification that a project was renamed, carrying the project id and the new name. The short
 * constructor generates a random message id. The annotated constructor rebuilds a received
 * message, since both properties are get-only.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectNameUpdatedMessage : BroadcastMessage
    {
        public ProjectNameUpdatedMessage(Guid projectId, string name)
            : this(Guid.NewGuid(), projectId, name) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectNameUpdatedMessage(Guid id, Guid projectId, string name)
            : base(id)
        {
            ProjectId = projectId;
            Name = name;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public string Name { get; }
    }
}
