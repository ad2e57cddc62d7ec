/*
 * Broadcast message for a project branch with optional UpdaterInfoModel details. Two convenience
 * constructors each generate a random Id and differ only in whether an updater is given. The
 * four-argument constructor is used by JSON and MessagePack deserialization and stores all values,
 * with Updater at key 3.
 */
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class SourceUpdatedMessage : BroadcastMessage
    {
        /// <summary>
        /// This overload passes null for the updater, so Updater is null on messages built this
        /// way; readers have to allow for it.
        /// </summary>
        public SourceUpdatedMessage(Guid projectId,
            Guid branchId) : this(Guid.NewGuid(), projectId, branchId, null)
        {
        }

        public SourceUpdatedMessage(Guid projectId,
            Guid branchId,
            UpdaterInfoModel updater) : this(Guid.NewGuid(), projectId, branchId, updater)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public SourceUpdatedMessage(Guid id,
            Guid projectId,
            Guid branchId,
            UpdaterInfoModel updater) : base(id)
        {
            ProjectId = projectId;
            BranchId = branchId;
            Updater = updater;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid BranchId { get; }

        [Key(3)]
        public UpdaterInfoModel Updater { get; }
    }
}
