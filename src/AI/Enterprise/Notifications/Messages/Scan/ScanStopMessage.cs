/*
 * Broadcast notification asking to stop a scan, identified by its scan result id and the branch it
 * runs on. The short constructor draws a new message id. Deserializers use the full constructor so
 * the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan
{
    /// <summary>
    /// Represents scan stop message.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanStopMessage : BroadcastMessage
    {
        /// <summary>
        /// Argument order is scan result, then branch. Both are Guids, so a swap compiles
        /// unnoticed.
        /// </summary>
        public ScanStopMessage(Guid scanResultId, Guid branchId)
            : this(Guid.NewGuid(), scanResultId, branchId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The scan result goes under key 1 and the branch under key 2.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanStopMessage(Guid id, Guid scanResultId, Guid branchId)
            : base(id)
        {
            ScanResultId = scanResultId;
            BranchId = branchId;
        }

        /// <summary>
        /// Scan result.
        /// </summary>
        [Key(1)]
        public Guid ScanResultId { get; }

        /// <summary>
        /// Branch ID.
        /// </summary>
        [Key(2)]
        public Guid BranchId { get; }
    }
}
