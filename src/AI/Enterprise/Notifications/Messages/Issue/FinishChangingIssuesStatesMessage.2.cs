/*
 * Notification naming the project and scan result whose issue states have finished changing. New
 * instances get a random id. The annotated constructor restores the id, project and scan result
 * from a deserialized payload, and it is the only way to set them.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Issue
{
    [MessagePackObject]
    public sealed class FinishChangingIssuesStatesMessage : BroadcastMessage
    {
        public FinishChangingIssuesStatesMessage(Guid projectId, Guid scanResultId)
            : this(Guid.NewGuid(), projectId, scanResultId) { }

        [JsonConstructor, SerializationConstructor]
        public FinishChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid ScanResultId { get; }
    }
}
