/*
 * Broadcast notification that a project was updated, holding only the project's Guid. The
 * one-argument constructor mints a new message id, and the attributed one restores an existing id
 * during deserialization.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectUpdatedMessage : BroadcastMessage
    {
        public ProjectUpdatedMessage(Guid projectId)
            : this(Guid.NewGuid(), projectId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectUpdatedMessage(Guid id, Guid projectId)
            : base(id)
        {
            ProjectId = projectId;
        }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
