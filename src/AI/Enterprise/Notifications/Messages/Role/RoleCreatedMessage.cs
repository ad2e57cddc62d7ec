/*
 * Holds three broadcast notifications, for a role being created, deleted and updated. Each carries
 * only the role's string id. Each also has two constructors: the short one draws a new message id,
 * and the full one, used by the JSON and MessagePack deserializers, keeps the id that was sent.
 * Unlike most messages here, RoleId has a public setter.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Role
{
    /// <summary>
    /// Represents role created message.
    /// </summary>
    [MessagePackObject]
    public sealed class RoleCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// Draws a new message id. The role id is a string and is not checked for null or empty.
        /// </summary>
        public RoleCreatedMessage(string roleId)
            : this(Guid.NewGuid(), roleId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public RoleCreatedMessage(Guid id, string roleId)
            : base(id)
        {
            RoleId = roleId;
        }

        /// <summary>
        /// Role id.
        /// </summary>
        [Key(1)]
        public string RoleId { get; set; }
    }

    /// <summary>
    /// Represents role deleted message.
    /// </summary>
    [MessagePackObject]
    public sealed class RoleDeletedMessage : BroadcastMessage
    {
        /// <summary>
        /// Draws a new message id. The role id is a string and is not checked for null or empty.
        /// </summary>
        public RoleDeletedMessage(string roleId)
            : this(Guid.NewGuid(), roleId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public RoleDeletedMessage(Guid id, string roleId)
            : base(id)
        {
            RoleId = roleId;
        }

        /// <summary>
        /// Role id.
        /// </summary>
        [Key(1)]
        public string RoleId { get; set; }
    }

    /// <summary>
    /// Represents role updated message.
    /// </summary>
    [MessagePackObject]
    public sealed class RoleUpdatedMessage : BroadcastMessage
    {
        /// <summary>
        /// Draws a new message id. The role id is a string and is not checked for null or empty.
        /// </summary>
        public RoleUpdatedMessage(string roleId)
            : this(Guid.NewGuid(), roleId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public RoleUpdatedMessage(Guid id, string roleId)
            : base(id)
        {
            RoleId = roleId;
        }

        /// <summary>
        /// Role id.
        /// </summary>
        [Key(1)]
        public string RoleId { get; set; }
    }
}
