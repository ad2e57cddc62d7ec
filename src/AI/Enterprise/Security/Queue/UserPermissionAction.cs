using AI.Enterprise.Security.Entities;
using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Security.Queue
{
    /// <summary>
    /// Message for user permission related events.
    /// </summary>
    [MessagePackObject]
    public sealed class UserPermissionAction
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        [Key(0)]
        public Guid UserId { get; }

        /// <summary>
        /// Action type.
        /// </summary>
        [Key(1)]
        public PermissionAction Action { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="UserPermissionAction"/> class.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="action">Action type.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UserPermissionAction(Guid userId, PermissionAction action)
        {
            // Both properties are get-only, so the constructor is the only way to set them;
            // Json.NET and MessagePack must call it through the parameter names.
            UserId = userId;
            Action = action;
        }
    }
}
