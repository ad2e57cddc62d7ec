/*
 * Broadcast notification carrying an IssueTypeKey. The one-argument constructor stamps a fresh
 * Guid as the message id, while the two-argument one rebuilds a received message with its original
 * id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Messages.DataContracts.Description;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Description
{
    [MessagePackObject]
    public sealed class IssueInvalidatedMessage : BroadcastMessage
    {
        public IssueInvalidatedMessage(IssueTypeKey key)
            : this(Guid.NewGuid(), key)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueInvalidatedMessage(Guid id, IssueTypeKey key)
            : base(id)
        {
            Key = key;
        }

        /// <summary>
        /// MessagePack integer key, so changing it stops messages already serialized from being
        /// read correctly.
        /// </summary>
        [Key(1)]
        public IssueTypeKey Key { get; }
    }
}
