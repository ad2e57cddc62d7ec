/*
 * Notification carrying the Guid of a created PM rule vulnerability type. The one-argument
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
    public class PmRuleVulnTypeCreatedMessage : BroadcastMessage
    {
        public PmRuleVulnTypeCreatedMessage(Guid pmRuleVulnTypeId)
            : this(Guid.NewGuid(), pmRuleVulnTypeId) { }

        [JsonConstructor, SerializationConstructor]
        public PmRuleVulnTypeCreatedMessage(Guid id, Guid pmPmRuleVulnTypeId)
            : base(id)
        {
            PmRuleVulnTypeId = pmPmRuleVulnTypeId;
        }

        [Key(1)]
        public Guid PmRuleVulnTypeId { get; }
    }
}
