/*
 * MessagePack object naming one notification type and a collection of ids, stamped with a creation
 * time. The type name and ids are set after construction through their setters, and Ids stays null
 * if never set.
 */
using MessagePack;

namespace AI.Enterprise.Notifications.Messages;

[MessagePackObject]
public sealed class SubscriptionOnNotification
{
    /// <summary>
    /// Stamps the UTC time of construction, whereas the serialization constructor restores the
    /// sender's timestamp.
    /// </summary>
    public SubscriptionOnNotification()
    {
        CreatedDate = DateTime.UtcNow;
    }

    [SerializationConstructor]
    public SubscriptionOnNotification(DateTime createdDate)
    {
        CreatedDate = createdDate;
    }

    [Key(0)]
    public DateTime CreatedDate { get; }

    [Key(1)]
    public string NotificationTypeName { get; set; }

    [Key(2)]
    public IReadOnlyCollection<Guid> Ids { get; set; }
}
