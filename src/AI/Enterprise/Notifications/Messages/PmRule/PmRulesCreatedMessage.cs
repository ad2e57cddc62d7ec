/*
 * Broadcast notification carrying the string identifiers of several PM rules created together. The
 * short constructor draws a new message id, while deserializers use the full constructor to keep
 * the one sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRule
{
    /// <summary>
    /// Represents PM rules created message.
    /// </summary>
    [MessagePackObject]
    public class PmRulesCreatedMessage : BroadcastMessage
    {
        /// <summary>
        /// The array is stored by reference, so later writes to it by the caller change PmRuleIds.
        /// A null or empty array is accepted as is.
        /// </summary>
        public PmRulesCreatedMessage(string[] pmRuleIds)
            : this(Guid.NewGuid(), pmRuleIds)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public PmRulesCreatedMessage(Guid id, string[] pmRuleIds)
            : base(id)
        {
            PmRuleIds = pmRuleIds;
        }

        /// <summary>
        /// Privacy compliance rules ids.
        /// </summary>
        [Key(1)]
        public string[] PmRuleIds { get; }
    }
}
