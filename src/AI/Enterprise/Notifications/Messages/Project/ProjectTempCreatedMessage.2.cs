/*
 * Notification that a temporary project was created, together with the creating user's id.
 * userCreator defaults to default(Guid), so omitting it leaves UserCreator as Guid.Empty. The
 * annotated constructor restores a received message id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectTempCreatedMessage : BroadcastMessage
    {
        public ProjectTempCreatedMessage(Guid projectId, Guid userCreator = default)
            : this(Guid.NewGuid(), projectId, userCreator) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectTempCreatedMessage(Guid id, Guid projectId, Guid userCreator = default)
            : base(id)
        {
            ProjectId = projectId;
            UserCreator = userCreator;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid UserCreator { get; }
    }
}
