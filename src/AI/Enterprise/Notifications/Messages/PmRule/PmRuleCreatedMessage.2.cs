/*
 * Notification carrying the string id of a created PM rule. The one-argument constructor makes a
 * new Guid message id. The two-argument constructor restores a given id during deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRule
{
    [MessagePackObject]
    public class PmRuleCreatedMessage : BroadcastMessage
    {
        public PmRuleCreatedMessage(string pmRuleId) : this(Guid.NewGuid(), pmRuleId)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public PmRuleCreatedMessage(Guid id, string pmRuleId) : base(id)
        {
            PmRuleId = pmRuleId;
        }

        [Key(1)]
        public string PmRuleId { get; }
    }
}
