/*
 * Broadcast notification naming the project and scan result whose issue states have finished
 * changing. The short constructor gives the message a new random id. The full constructor, which
 * both the JSON and the MessagePack deserializers use, keeps the id that was sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Issue
{
    /// <summary>
    /// Represents finish changing issues states message.
    /// </summary>
    [MessagePackObject]
    public sealed class FinishChangingIssuesStatesMessage : BroadcastMessage
    {
        /// <summary>
        /// Each call draws a new Guid, so two messages built from the same project and scan result
        /// ids are still distinct messages.
        /// </summary>
        public FinishChangingIssuesStatesMessage(Guid projectId, Guid scanResultId)
            : this(Guid.NewGuid(), projectId, scanResultId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public FinishChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId)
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
