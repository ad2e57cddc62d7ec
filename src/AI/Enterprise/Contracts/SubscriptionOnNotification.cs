/*
 * MessagePack record of a subscription to one notification type for a set of ids, stamped with its
 * creation time.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts
{
    [MessagePackObject]
    public sealed class SubscriptionOnNotification
    {
        #region  Properties 
        [Key(0)]
        public DateTime CreatedDate { get; }

        [Key(1)]
        public string NotificationTypeName { get; set; }

        [Key(2)]
        public IReadOnlyCollection<Guid> Ids { get; set; }
        #endregion  Properties 

        #region Constructors
        /// <summary>
        /// New subscriptions take the current UTC time; because CreatedDate has no setter, the
        /// serialization constructor restores the stored value instead.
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
        #endregion Constructors
    }
}
