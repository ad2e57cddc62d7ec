/*
 * Broadcast message pairing a project branch with a ProgressModel. The three-argument constructor
 * assigns a new random Id. The four-argument constructor serves JSON and MessagePack
 * deserialization. ProjectId, BranchId and Progress occupy keys 1 to 3 after the base Id.
 */
using AI.Enterprise.Models.Progress;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class SourceUpdatingMessage : BroadcastMessage
    {
        public SourceUpdatingMessage(Guid projectId,
            Guid branchId,
            ProgressModel progress) : this(Guid.NewGuid(), projectId, branchId, progress)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public SourceUpdatingMessage(Guid id,
            Guid projectId,
            Guid branchId,
            ProgressModel progress) : base(id)
        {
            ProjectId = projectId;
            BranchId = branchId;
            Progress = progress;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid BranchId { get; }

        /// <summary>
        /// The progress model is kept as passed, and null is not checked.
        /// </summary>
        [Key(3)]
        public ProgressModel Progress { get; }
    }
}
