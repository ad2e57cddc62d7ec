using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    /// <summary>
    /// Represents report generation error message.
    /// </summary>
    [MessagePackObject]
    public sealed class ReportGenerateErrorMessage : BroadcastMessage
    {
        /// <summary>
        /// New id per call; session, project and branch ids together name the report run that
        /// failed.
        /// </summary>
        public ReportGenerateErrorMessage(Guid sessionId, Guid projectId, Guid branchId, string message)
            : this(Guid.NewGuid(), sessionId, projectId, branchId, message)
        {
        }

        /// <summary>
        /// Deserialization entry; keeps the transmitted id. JSON pairs errorMessage with
        /// ErrorMessage by name.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateErrorMessage(Guid id, Guid sessionId, Guid projectId, Guid branchId, string errorMessage)
            : base(id)
        {
            SessionId = sessionId;
            ErrorMessage = errorMessage;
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
        /// Message.
        /// </summary>
        [Key(4)]
        public string ErrorMessage { get; }
    }
}
