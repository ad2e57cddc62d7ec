/*
 * Broadcast notification carrying a newly created project's id and, optionally, the user who
 * created it. The short constructor draws a new message id. Deserializers use the full constructor
 * so the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    /// <summary>
    /// Represents project created message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// When userCreator is omitted it defaults to Guid.Empty. For example, new
        /// ProjectCreatedMessage(p) sends UserCreator as all zeros.
        /// </summary>
        public ProjectCreatedMessage(Guid projectId, Guid userCreator = new Guid())
            : this(Guid.NewGuid(), projectId, userCreator)
        {
        }

        /// <summary>
        /// The same Guid.Empty default applies here, so a payload lacking a creator deserializes
        /// with an empty UserCreator.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectCreatedMessage(Guid id, Guid projectId, Guid userCreator = new Guid())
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
