/*
 * Broadcast notification carrying the Guid of one PM rule vulnerability type item that was
 * created. The short constructor draws a new message id. Deserializers use the full constructor so
 * the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRuleVulnType
{
    /// <summary>
    /// Represents vulnerability type options item created message.
    /// </summary>
    [MessagePackObject]
    public class PmRuleVulnTypeCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// Only the item's Guid travels. Receivers must load any other data about the item
        /// themselves.
        /// </summary>
        public PmRuleVulnTypeCreatedMessage(Guid pmRuleVulnTypeId)
            : this(Guid.NewGuid(), pmRuleVulnTypeId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The item id goes under key 1.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public PmRuleVulnTypeCreatedMessage(Guid id, Guid pmRuleVulnTypeId)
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
