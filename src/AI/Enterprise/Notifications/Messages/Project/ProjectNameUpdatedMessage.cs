/*
 * Broadcast notification carrying a project's id and its new name. The short constructor draws a
 * new message id. Deserializers use the full constructor so the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    /// <summary>
    /// Represents project name updated message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectNameUpdatedMessage : BroadcastMessage
    {
        /// <summary>
        /// The name is passed through unchecked, so null or empty strings are sent as they are.
        /// </summary>
        public ProjectNameUpdatedMessage(Guid projectId, string name)
            : this(Guid.NewGuid(), projectId, name)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The project id goes under key 1 and the name under key 2.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectNameUpdatedMessage(Guid id, Guid projectId, string name)
            : base(id)
        {
            ProjectId = projectId;
            Name = name;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Project name.
        /// </summary>
        [Key(2)]
        public string Name { get; }
    }
}
