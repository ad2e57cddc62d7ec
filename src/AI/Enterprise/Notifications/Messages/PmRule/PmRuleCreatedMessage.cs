/*
 * Broadcast notification carrying the string identifier of one PM rule that was created. The short
 * constructor draws a new message id, while deserializers use the full constructor to keep the one
 * sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRule
{
    /// <summary>
    /// Represents PM rule created message.
    /// </summary>
    [MessagePackObject]
    public class PmRuleCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// The rule id is a string, not a Guid, and is passed through without any check for null or
        /// empty.
        /// </summary>
        public PmRuleCreatedMessage(string pmRuleId)
            : this(Guid.NewGuid(), pmRuleId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public PmRuleCreatedMessage(Guid id, string pmRuleId)
            : base(id)
        {
            PmRuleId = pmRuleId;
        }

        /// <summary>
        /// Privacy compliance rule id.
        /// </summary>
        [Key(1)]
        public string PmRuleId { get; }
    }
}
