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
        /// The parameter is userAction, not UserActions; deserialization pairs them by matching
        /// names, so renaming either side can leave the array null.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public MembersPermissionChangeMessage(Guid id, Guid projectId, UserPermissionActionModel[] userAction, PermissionType permissionType) : base(id)
        {
            ProjectId = projectId;
            UserActions = userAction;
            PermissionType = permissionType;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Stored as given, without copying or null check; an empty or null array reaches receivers
        /// unchanged.
        /// </summary>
        [Key(2)]
        public UserPermissionActionModel[] UserActions { get; }

        [Key(3)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PermissionType PermissionType { get; }
    }
}
