/*
 * Notification carrying the Guid of a deleted PM rule vulnerability type. The one-argument
 * constructor supplies a fresh message id. The two-argument constructor is marked for Json.NET and
 * MessagePack and restores a received id and the get-only type id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.PmRuleVulnType
{
    [MessagePackObject]
    public class PmRuleVulnTypeDeletedMessage : BroadcastMessage
    {
        public PmRuleVulnTypeDeletedMessage(Guid pmRuleVulnTypeId)
            : this(Guid.NewGuid(), pmRuleVulnTypeId) { }

        [JsonConstructor, SerializationConstructor]
        public PmRuleVulnTypeDeletedMessage(Guid id, Guid pmRuleVulnTypeId)
            : base(id)
        {
            PmRuleVulnTypeId = pmRuleVulnTypeId;
        }

        [Key(1)]
        public Guid PmRuleVulnTypeId { get; }
    }
}
