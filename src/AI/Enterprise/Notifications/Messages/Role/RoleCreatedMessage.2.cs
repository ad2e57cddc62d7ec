/*
 * Broadcast notification carrying the identifier of a newly created role, serializable with both
 * MessagePack and Json.NET.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Role;

[MessagePackObject]
public sealed class RoleCreatedMessage : BroadcastMessage
{
    /// <summary>
    /// Gives each new message a fresh Guid id. Received messages come through the other constructor
    /// instead.
    /// </summary>
    public RoleCreatedMessage(string roleId) : this(Guid.NewGuid(), roleId)
    {

    }

    [JsonConstructor, SerializationConstructor]
    public RoleCreatedMessage(Guid id, string roleId) : base(id)
    {
        RoleId = roleId;
    }

    [Key(1)]
    public string RoleId { get; set; }
}
