/*
 * Notification carrying the string ids of several created PM rules at once, keeping the array
 * reference as passed. The short constructor assigns a random message id, and the annotated
 * constructor restores it on deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRule
{
    [MessagePackObject]
    public class PmRulesCreatedMessage : BroadcastMessage
    {
        public PmRulesCreatedMessage(string[] pmRuleIds) : this(Guid.NewGuid(), pmRuleIds)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public PmRulesCreatedMessage(Guid id, string[] pmRuleIds) : base(id)
        {
            PmRuleIds = pmRuleIds;
        }

        [Key(1)]
        public string[] PmRuleIds { get; }
    }
}
