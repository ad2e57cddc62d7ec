/*
 * Broadcast notification that the given permission type changed for a set of users within one
 * project. Senders use the short constructor, which draws a new Guid as the message id; JSON and
 * MessagePack deserialization use the id-taking constructor, so a received message keeps the
 * sender's id.
 */
using AI.Domain.Permission;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    [MessagePackObject]
    public sealed class MembersPermissionChangeMessage : BroadcastMessage
    {
        public MembersPermissionChangeMessage(Guid projectId, UserPermissionActionModel[] userAction, PermissionType permissionType) : this(Guid.NewGuid(), projectId, userAction, permissionType)
        {
        }

        /// <summary>
        /// JSON deserialization pairs the parameters with the properties by name, so userActions
        /// must keep the name of UserActions.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public MembersPermissionChangeMessage(Guid id, Guid projectId, UserPermissionActionModel[] userActions, PermissionType permissionType) : base(id)
        {
            ProjectId = projectId;
            UserActions = userActions;
            PermissionType = permissionType;
        }

        /// <summary>
        /// Integer keys fix field positions in the MessagePack payload, so changing them breaks
        /// exchange with peers using the old layout.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public UserPermissionActionModel[] UserActions { get; }

        /// <summary>
        /// JSON writes the enum member name, while MessagePack keeps writing the numeric value.
        /// </summary>
        [Key(3)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PermissionType PermissionType { get; }
    }
}
