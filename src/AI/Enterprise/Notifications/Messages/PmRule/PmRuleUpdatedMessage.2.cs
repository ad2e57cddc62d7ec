/*
 * Notification carrying the string id of an updated PM rule. The one-argument constructor makes a
 * new Guid message id. The two-argument constructor restores a given id during deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRule
{
    [MessagePackObject]
    public class PmRuleUpdatedMessage : BroadcastMessage
    {
        public PmRuleUpdatedMessage(string pmRuleId) : this(Guid.NewGuid(), pmRuleId)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public PmRuleUpdatedMessage(Guid id, string pmRuleId) : base(id)
        {
            PmRuleId = pmRuleId;
        }

        [Key(1)]
        public string PmRuleId { get; }
    }
}
