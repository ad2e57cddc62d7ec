/*
 * Broadcast notification naming a user whose permissions within one project changed. The short
 * constructor draws a new message id, while deserializers use the full constructor to keep the one
 * sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    /// <summary>
    /// Represents project member permission change message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectMemberPermissionChangeMessage : BroadcastMessage
    {
        /// <summary>
        /// Argument order is user, then project. Both are Guids, so a swap compiles and goes
        /// unnoticed.
        /// </summary>
        public ProjectMemberPermissionChangeMessage(Guid userId, Guid projectId)
            : this(Guid.NewGuid(), userId, projectId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The user id goes under key 1 and the project id under key 2.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectMemberPermissionChangeMessage(Guid id, Guid userId, Guid projectId)
            : base(id)
        {
            UserId = userId;
            ProjectId = projectId;
        }

        /// <summary>
        /// User id.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }

        /// <summary>
        /// Project id.
        /// </summary>
        [Key(2)]
        public Guid ProjectId { get; }
    }
}
