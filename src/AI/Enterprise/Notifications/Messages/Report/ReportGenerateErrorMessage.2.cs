/*
 * Notification that report generation failed for a session and project, carrying an error text.
 * The constructor's message argument is stored in ErrorMessage. The short constructor creates a
 * random message id, and the annotated constructor restores a received id with all three get-only
 * values.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    [MessagePackObject]
    public sealed class ReportGenerateErrorMessage : BroadcastMessage
    {
        public ReportGenerateErrorMessage(Guid sessionId, Guid projectId, string message)
            : this(Guid.NewGuid(), sessionId, projectId, message) { }

        [JsonConstructor, SerializationConstructor]
        public ReportGenerateErrorMessage(Guid id, Guid sessionId, Guid projectId, string message)
            : base(id)
        {
            SessionId = sessionId;
            ErrorMessage = message;
            ProjectId = projectId;
        }

        [Key(1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        [Key(3)]
        public string ErrorMessage { get; }
    }
}
