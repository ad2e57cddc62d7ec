/*
 * MessagePack object naming several notification types at once, stamped with its UTC creation time
 * like SubscriptionOnNotification but without ids.
 */
using MessagePack;

namespace AI.Enterprise.Notifications.Messages;

[MessagePackObject]
public sealed class SubscriptionOnNotifications
{
    public SubscriptionOnNotifications()
    {
        CreatedDate = DateTime.UtcNow;
    }

    [SerializationConstructor]
    public SubscriptionOnNotifications(DateTime createdDate)
    {
        CreatedDate = createdDate;
    }

    [Key(0)]
    public DateTime CreatedDate { get; }

    /// <summary>
    /// Stays null unless a caller or the deserializer assigns it, and an empty array is a distinct
    /// value.
    /// </summary>
    [Key(1)]
    public string[] NotificationTypeNames { get; set; }
}
