using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    /// <summary>
    /// Represents report generation progress message.
    /// </summary>
    [MessagePackObject]
    public sealed class ReportGenerateProgressMessage : BroadcastMessage
    {
        /// <summary>
        /// New id per call. value is stored as given; no range is enforced, so negative, oversized
        /// or NaN values pass through.
        /// </summary>
        public ReportGenerateProgressMessage(Guid sessionId, Guid projectId, Guid branchId,
            string message, float value)
            : this(Guid.NewGuid(), sessionId, projectId, branchId, message, value)
        {
        }

        /// <summary>
        /// Deserialization entry; keeps the transmitted id. JSON pairs progressMessage and
        /// progressValue with ProgressMessage and ProgressValue by name.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateProgressMessage(Guid id, Guid sessionId, Guid projectId, Guid branchId,
            string progressMessage, float progressValue)
            : base(id)
        {
            SessionId = sessionId;
            ProgressMessage = progressMessage;
            ProgressValue = progressValue;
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

        /// <summary>
        /// Progress message.
        /// </summary>
        [Key(4)]
        public string ProgressMessage { get; }

        /// <summary>
        /// Progress value.
        /// </summary>
        [Key(5)]
        public float ProgressValue { get; }
    }
}
