/*
 * A broadcast message that carries one project id, created with a new message id or rebuilt by
 * MessagePack or Json.NET through one shared constructor.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectFilePatternsUpdatedMessage : BroadcastMessage
    {
        /// <summary>
        /// Draws a random message id, so each newly created message gets its own.
        /// </summary>
        public ProjectFilePatternsUpdatedMessage(Guid projectId)
            : this(Guid.NewGuid(), projectId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectFilePatternsUpdatedMessage(Guid id, Guid projectId)
            : base(id)
        {
            this.ProjectId = projectId;
        }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
