/*
 * Notification that report generation finished for a given session and project. The two-argument
 * constructor stamps a fresh Guid message id. The annotated three-argument constructor lets
 * Json.NET and MessagePack restore a received id and both get-only fields.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Report
{
    [MessagePackObject]
    public sealed class ReportGenerateFinishedMessage : BroadcastMessage
    {
        public ReportGenerateFinishedMessage (Guid sessionId, Guid projectId)
            : this (Guid.NewGuid (), sessionId, projectId) { }

        [JsonConstructor, SerializationConstructor]
        public ReportGenerateFinishedMessage (Guid id, Guid sessionId, Guid projectId)
            : base (id)
        {
            SessionId = sessionId;
            ProjectId = projectId;
        }

        [Key (1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }
    }
}
