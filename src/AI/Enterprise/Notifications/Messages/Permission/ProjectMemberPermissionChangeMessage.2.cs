/*
 * Notification that a user's permissions within one project changed, carrying both the user id and
 * the project id. New messages get a random Guid id. The three-argument constructor restores a
 * received id along with both get-only ids.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    [MessagePackObject]
    public sealed class ProjectMemberPermissionChangeMessage : BroadcastMessage
    {
        public ProjectMemberPermissionChangeMessage(Guid userId, Guid projectId)
            : this(Guid.NewGuid(), userId, projectId) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectMemberPermissionChangeMessage(Guid id, Guid userId, Guid projectId) : base(id)
        {
            UserId = userId;
            ProjectId = projectId;
        }

        [Key(1)]
        public Guid UserId { get; }

        [Key (2)]
        public Guid ProjectId { get; }
    }
}
