using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Role;

/// <summary>
/// Published under its own subscription key "RoleDeleted", so clients can tell deletions from creations.
/// </summary>
[MessagePackObject]
public sealed class RoleDeletedMessage : BroadcastMessage
{
    public RoleDeletedMessage(string roleId) : this(Guid.NewGuid(), roleId)
    {

    }

    /// <summary>
    /// Both serializers use this constructor. Its parameter names must match the properties for
    /// JSON.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public RoleDeletedMessage(Guid id, string roleId) : base(id)
    {
        RoleId = roleId;
    }

    [Key(1)]
    public string RoleId { get; set; }
}
