/*
 * Broadcast notification naming a project by Guid. Senders use the single-argument constructor,
 * which draws a new message id, and deserializers use the attributed one to keep the id that was
 * sent.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class ProjectSourceDeletedMessage : BroadcastMessage
    {
        public ProjectSourceDeletedMessage(Guid projectId)
            : this(Guid.NewGuid(), projectId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceDeletedMessage(Guid id, Guid projectId)
            : base(id)
        {
            ProjectId = projectId;
        }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
