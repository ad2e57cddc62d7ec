/*
 * Broadcast notification naming the project and scan result whose issue states are starting to
 * change. It has the same shape and keys as FinishChangingIssuesStatesMessage. A new random id is
 * made on direct construction and kept on deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Issue
{
    /// <summary>
    /// Represents start changing issues states message.
    /// </summary>
    [MessagePackObject]
    public sealed class StartChangingIssuesStatesMessage : BroadcastMessage
    {
        /// <summary>
        /// Produces a new message id on every call. Use the full constructor when an existing id
        /// must be preserved.
        /// </summary>
        public StartChangingIssuesStatesMessage(Guid projectId, Guid scanResultId)
            : this(Guid.NewGuid(), projectId, scanResultId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public StartChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId)
            : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Scan result ID.
        /// </summary>
        [Key(2)]
        public Guid ScanResultId { get; }
    }
}
