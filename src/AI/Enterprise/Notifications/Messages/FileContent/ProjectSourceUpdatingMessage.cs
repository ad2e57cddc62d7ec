/*
 * Notification carrying a progress model for a project's source update. The two-argument
 * constructor stamps a new Guid id. The three-argument constructor is marked for Json.NET and
 * MessagePack and keeps a supplied id when a received message is rebuilt.
 */
using System;
using AI.Enterprise.Models.Progress;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class ProjectSourceUpdatingMessage : BroadcastMessage
    {
        public ProjectSourceUpdatingMessage(Guid projectId, ProgressModel progress)
            : this(Guid.NewGuid(), projectId, progress) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectSourceUpdatingMessage(Guid id, Guid projectId, ProgressModel progress) : base(id)
        {
            ProjectId = projectId;
            Progress = progress;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public ProgressModel Progress { get; }
    }
}
