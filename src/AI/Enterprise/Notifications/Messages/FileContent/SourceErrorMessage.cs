/*
 * Broadcast message pairing a project and branch with an ApiErrorModel. The three-argument
 * constructor assigns a fresh random Id. The four-argument constructor is used by JSON and
 * MessagePack deserialization. Keys run 1 to 3 for ProjectId, BranchId and Error after the base Id
 * at key 0.
 */
using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Contracts.ApiException;
using MessagePack;
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class SourceErrorMessage : BroadcastMessage
    {
        public SourceErrorMessage(Guid projectId,
            Guid branchId,
            ApiErrorModel error) : this(Guid.NewGuid(), projectId, branchId, error)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public SourceErrorMessage(Guid id,
            Guid projectId,
            Guid branchId,
            ApiErrorModel error) : base(id)
        {
            ProjectId = projectId;
            BranchId = branchId;
            Error = error;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid BranchId { get; }

        /// <summary>
        /// The error model is stored as passed, and null is not rejected.
        /// </summary>
        [Key(3)]
        public ApiErrorModel Error { get; }
    }
}
