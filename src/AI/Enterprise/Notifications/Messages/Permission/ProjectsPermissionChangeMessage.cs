/*
 * Broadcast notification that one user's permission of a given type underwent an action across
 * several projects. The short constructor creates the message with a new Guid id, while JSON and
 * MessagePack deserialization go through the id-taking constructor, so the id survives transport.
 */
using AI.Domain.Permission;
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    [MessagePackObject]
    public sealed class ProjectsPermissionChangeMessage : BroadcastMessage
    {
        public ProjectsPermissionChangeMessage(Guid userId, Guid[] projectIds, PermissionAction action, PermissionType permissionType)
            : this(Guid.NewGuid(), userId, projectIds, action, permissionType)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectsPermissionChangeMessage(Guid id, Guid userId, Guid[] projectIds, PermissionAction action, PermissionType permissionType) : base(id)
        {
            UserId = userId;
            ProjectIds = projectIds;
            Action = action;
            PermissionType = permissionType;
        }

        [Key(1)]
        public Guid UserId { get; }

        [Key(2)]
        public Guid[] ProjectIds { get; }

        /// <summary>
        /// Both enums travel as member names in JSON through StringEnumConverter, so renaming a
        /// member changes the JSON that receivers must parse.
        /// </summary>
        [Key(3)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PermissionAction Action { get; }

        [Key(4)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PermissionType PermissionType { get; }
    }
}
