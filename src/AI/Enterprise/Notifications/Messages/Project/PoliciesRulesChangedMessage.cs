/*
 * Broadcast notification that a project's policy rules changed, carrying the project id and an int
 * rules hash passed in by the sender.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class PoliciesRulesChangedMessage : BroadcastMessage
    {
        public PoliciesRulesChangedMessage(Guid projectId, int rulesHashcode)
            : this(Guid.NewGuid(), projectId, rulesHashcode)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public PoliciesRulesChangedMessage(Guid id, Guid projectId, int rulesHashcode)
            : base(id)
        {
            ProjectId = projectId;
            RulesHashcode = rulesHashcode;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Stored as given: the message neither computes nor validates it, so its meaning rests
        /// entirely on the sender.
        /// </summary>
        [Key(2)]
        public int RulesHashcode { get; }
    }
}
