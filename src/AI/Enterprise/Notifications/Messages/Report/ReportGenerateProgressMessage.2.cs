/*
 * Notification reporting report generation progress for a session and project. The constructor's
 * message argument becomes ProgressMessage and its float value argument becomes ProgressValue,
 * both stored as passed. The short constructor generates a random message id. The annotated
 * constructor restores a received message, since every property is get-only.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    [MessagePackObject]
    public sealed class ReportGenerateProgressMessage : BroadcastMessage
    {
        public ReportGenerateProgressMessage(Guid sessionId, Guid projectId, string message, float value)
            : this(Guid.NewGuid(), sessionId, projectId, message, value) { }

        [JsonConstructor, SerializationConstructor]
        public ReportGenerateProgressMessage(Guid id, Guid sessionId, Guid projectId, string message, float value) : base(id)
        {
            SessionId = sessionId;
            ProgressMessage = message;
            ProgressValue = value;
            ProjectId = projectId;
        }

        [Key (1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        [Key (3)]
        public string ProgressMessage { get; }

        [Key (4)]
        public float ProgressValue { get; }
    }
}
