using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler
{
    /// <summary>
    /// Broadcast notification that a named scan agent hit an int limit. The convenience constructor
    /// assigns a new Guid id, and the attributed one restores the id that was sent.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanAgentLimitExceededMessage : BroadcastMessage
    {
        public ScanAgentLimitExceededMessage(string scanAgentName, int limit)
            : this(Guid.NewGuid(), scanAgentName, limit)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ScanAgentLimitExceededMessage(Guid id, string scanAgentName, int limit)
            : base(id)
        {
            // Name and limit are stored unchecked, so a null name or a zero limit passes through
            // unchanged.
            ScanAgentName = scanAgentName;
            Limit = limit;
        }

        [Key(1)] public string ScanAgentName { get; }

        [Key(2)] public int Limit { get; }
    }
}
