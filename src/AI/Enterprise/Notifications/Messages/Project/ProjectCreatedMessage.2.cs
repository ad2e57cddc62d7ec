/*
 * Notification that a project was created, together with the creating user's id. userCreator
 * defaults to default(Guid), so a message built without a creator carries Guid.Empty in
 * UserCreator. The annotated constructor restores a received message id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectCreatedMessage : BroadcastMessage
    {
        public ProjectCreatedMessage (Guid projectId, Guid userCreator = default)
            : this (Guid.NewGuid (), projectId, userCreator) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectCreatedMessage (Guid id, Guid projectId, Guid userCreator = default)
            : base (id)
        {
            ProjectId = projectId;
            UserCreator = userCreator;
        }

        [Key (1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public Guid UserCreator { get; }
    }
}
