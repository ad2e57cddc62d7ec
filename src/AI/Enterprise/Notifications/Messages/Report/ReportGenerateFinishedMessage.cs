/*
 * Broadcast notification saying report generation finished. It identifies the session, project and
 * branch the report belongs to. The short constructor draws a new message id. Deserializers use
 * the full constructor so the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    /// <summary>
    /// Represents report generation finished message.
    /// </summary>
    [MessagePackObject]
    public sealed class ReportGenerateFinishedMessage : BroadcastMessage
    {
        /// <summary>
        /// Argument order is session, project, then branch. All three are Guids, so a swap compiles
        /// and mislabels the report.
        /// </summary>
        public ReportGenerateFinishedMessage(Guid sessionId, Guid projectId, Guid branchId)
            : this(Guid.NewGuid(), sessionId, projectId, branchId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. Session, project and branch go under keys 1 to 3 in argument
        /// order.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateFinishedMessage(Guid id, Guid sessionId, Guid projectId, Guid branchId)
            : base(id)
        {
            SessionId = sessionId;
            ProjectId = projectId;
            BranchId = branchId;
        }

        /// <summary>
        /// Session id.
        /// </summary>
        [Key(1)]
        public Guid SessionId { get; }

        /// <summary>
        /// Project id.
        /// </summary>
        [Key(2)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Branch id.
        /// </summary>
        [Key(3)]
        public Guid BranchId { get; }
    }
}
