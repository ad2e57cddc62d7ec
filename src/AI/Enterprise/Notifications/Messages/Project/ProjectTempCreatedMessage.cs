/*
 * Broadcast notification carrying a temporary project's id and, optionally, the user who created
 * it. It has the same shape and keys as ProjectCreatedMessage. The short constructor draws a new
 * message id. Deserializers use the full constructor so the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    /// <summary>
    /// Represents project status created message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectTempCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// When userCreator is omitted it defaults to Guid.Empty, which is then sent as the
        /// creator.
        /// </summary>
        public ProjectTempCreatedMessage(Guid projectId, Guid userCreator = new Guid())
            : this(Guid.NewGuid(), projectId, userCreator)
        {
        }

        /// <summary>
        /// The same Guid.Empty default applies here when the payload gives no creator.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectTempCreatedMessage(Guid id, Guid projectId, Guid userCreator = new Guid())
            : base(id)
        {
            ProjectId = projectId;
            UserCreator = userCreator;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// ID where project was created.
        /// </summary>
        [Key(2)]
        public Guid UserCreator { get; }
    }
}
