/*
 * MessagePack-only record of a subscription to one notification type name for a set of ids,
 * stamped with its creation time.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages;

[MessagePackObject]
public sealed class SubscriptionOnNotification
{
    public SubscriptionOnNotification() => CreatedDate = DateTime.UtcNow;

    /// <summary>
    /// Lets MessagePack restore the sent CreatedDate. The parameterless constructor would replace
    /// it with the current UTC time.
    /// </summary>
    [SerializationConstructor]
    public SubscriptionOnNotification(DateTime createdDate) => CreatedDate = createdDate;

    [Key(0)]
    public DateTime CreatedDate { get; }
    [Key(1)]
    public string NotificationTypeName { get; set; }
    [Key(2)]
    public IReadOnlyCollection<Guid> Ids { get; set; }
}
