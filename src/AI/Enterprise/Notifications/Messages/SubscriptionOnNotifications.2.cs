/*
 * Subscription to several notification type names at once, with no ids, stamped with its creation
 * time.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages;

[MessagePackObject]
public sealed class SubscriptionOnNotifications
{
    /// <summary>
    /// New instances take the current UTC time. MessagePack uses the other constructor to keep the
    /// original time.
    /// </summary>
    public SubscriptionOnNotifications() => CreatedDate = DateTime.UtcNow;

    [SerializationConstructor]
    public SubscriptionOnNotifications(DateTime createdDate) => CreatedDate = createdDate;

    [Key(0)]
    public DateTime CreatedDate { get; }
    [Key(1)]
    public string[] NotificationTypeNames { get; set; }
}
