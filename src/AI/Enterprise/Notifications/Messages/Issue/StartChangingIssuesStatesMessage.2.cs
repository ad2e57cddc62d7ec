/*
 * Notification that issue states are starting to change for a given project and scan result. The
 * short constructor supplies a fresh Guid id. The annotated constructor lets Json.NET and
 * MessagePack restore the original id and both get-only fields.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Issue
{
    [MessagePackObject]
    public sealed class StartChangingIssuesStatesMessage : BroadcastMessage
    {
        public StartChangingIssuesStatesMessage(Guid projectId, Guid scanResultId)
            : this(Guid.NewGuid(), projectId, scanResultId) { }

        [JsonConstructor, SerializationConstructor]
        public StartChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public Guid ScanResultId { get; }
    }
}
