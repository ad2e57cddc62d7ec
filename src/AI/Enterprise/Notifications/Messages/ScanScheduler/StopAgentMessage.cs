/*
 * Immutable broadcast message carrying a scan result id, registered under the notification key
 * ScanAgentStopped.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler
{
    [MessagePackObject]
    public sealed class StopAgentMessage : BroadcastMessage
    {
        /// <summary>
        /// Chains with Guid.Empty as the scan result id, so a message built this way cannot be told
        /// apart from one given Guid.Empty explicitly. It still gets a new message id.
        /// </summary>
        public StopAgentMessage()
            : this(Guid.Empty)
        {
        }

        public StopAgentMessage(Guid scanResutId)
            : this(Guid.NewGuid(), scanResutId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public StopAgentMessage(Guid id, Guid scanResultId) : base(id)
        {
            ScanResultId = scanResultId;
        }

        [Key(1)]
        public Guid ScanResultId { get; }
    }
}
