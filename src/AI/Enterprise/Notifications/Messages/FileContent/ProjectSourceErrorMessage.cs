/*
 * Notification pairing a project id with an API error model. A message created in code gets a
 * fresh Guid id. Json.NET and MessagePack rebuild a received message through the three-argument
 * constructor, because both properties are get-only.
 */
using System;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class ProjectSourceErrorMessage : BroadcastMessage
    {
        public ProjectSourceErrorMessage(Guid projectId, ApiErrorModel error)
            : this(Guid.NewGuid(), projectId, error) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectSourceErrorMessage(Guid id, Guid projectId, ApiErrorModel error) : base(id)
        {
            ProjectId = projectId;
            Error = error;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public ApiErrorModel Error { get; }
    }
}
