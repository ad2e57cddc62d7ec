/*
 * Broadcast notification carrying the Guid of one PM rule vulnerability type item that was
 * deleted. The short constructor draws a new message id. Deserializers use the full constructor so
 * the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRuleVulnType
{
    /// <summary>
    /// Represents vulnerability type options item deleted message.
    /// </summary>
    [MessagePackObject]
    public class PmRuleVulnTypeDeletedMessage : BroadcastMessage
    {
        /// <summary>
        /// Only the item's Guid travels. Receivers must load any other data about the item
        /// themselves.
        /// </summary>
        public PmRuleVulnTypeDeletedMessage(Guid pmRuleVulnTypeId)
            : this(Guid.NewGuid(), pmRuleVulnTypeId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The item id goes under key 1.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public PmRuleVulnTypeDeletedMessage(Guid id, Guid pmRuleVulnTypeId)
            : base(id)
        {
            PmRuleVulnTypeId = pmRuleVulnTypeId;
        }

        /// <summary>
        /// Vulnerability type options item id.
        /// </summary>
        [Key(1)]
        public Guid PmRuleVulnTypeId { get; }
    }
}
