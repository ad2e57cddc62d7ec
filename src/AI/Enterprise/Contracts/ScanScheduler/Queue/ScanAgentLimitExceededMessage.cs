/*
 * Broadcast message reporting a scan agent's name and a limit. The two-argument constructor
 * creates a fresh Guid id. The three-argument one, marked for both Json.NET and MessagePack,
 * rebuilds a received message with its existing id.
 */
using System;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ScanScheduler.Queue
{
    [MessagePackObject]
    public sealed class ScanAgentLimitExceededMessage : BroadcastMessage
    {
        public ScanAgentLimitExceededMessage(string scanAgentName, int limit)
            : this(Guid.NewGuid(), scanAgentName, limit)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public ScanAgentLimitExceededMessage(Guid id, string scanAgentName, int limit)
            : base(id)
        {
            ScanAgentName = scanAgentName;
            Limit = limit;
        }

        /// <summary>
        /// The integer keys fix each field's position in MessagePack.
        /// </summary>
        [Key(1)]
        public string ScanAgentName { get; }

        [Key(2)]
        public int Limit { get; }
    }
}
