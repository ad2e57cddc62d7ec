/*
 * Broadcast message carrying the API error raised for a project's sources, with ProjectId at
 * MessagePack key 1 and Error at key 2.
 */
using AI.Enterprise.Contracts.ApiException;

using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.FileContent.Queue
{
    [MessagePackObject]
    public sealed class ProjectSourceErrorMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public ApiErrorModel Error { get; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public ProjectSourceErrorMessage(Guid projectId, ApiErrorModel error) : this(id: Guid.NewGuid(), projectId, error)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the original id
        /// from the payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceErrorMessage(Guid id, Guid projectId, ApiErrorModel error) : base(id)
        {
            ProjectId = projectId;
            Error = error;
        }
    }
}
