/*
 * Broadcast message reporting the progress of an ongoing update of a project's sources, pairing
 * the project id with a Progress value under MessagePack keys 1 and 2.
 */
using System;
using Newtonsoft.Json;

using MessagePack;

using Messages.Common;
using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.FileContent.Queue
{
    [MessagePackObject]
    public sealed class ProjectSourceUpdatingMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Progress Progress { get; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public ProjectSourceUpdatingMessage(Guid projectId, Progress progress) : this(id: Guid.NewGuid(), projectId,
            progress)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the id from the
        /// payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceUpdatingMessage(Guid id, Guid projectId, Progress progress) : base(id)
        {
            ProjectId = projectId;
            Progress = progress;
        }
    }
}
