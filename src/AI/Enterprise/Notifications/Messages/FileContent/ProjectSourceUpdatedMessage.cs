/*
 * Notification that a project's source changed, optionally naming who changed it. Both short
 * constructors generate a new message id. The one-argument form passes null, so Updater is null
 * for those messages. Deserializers use the three-argument constructor because neither property
 * has a setter.
 */
using System;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.FileContent
{
    [MessagePackObject]
    public sealed class ProjectSourceUpdatedMessage : BroadcastMessage
    {
        public ProjectSourceUpdatedMessage(Guid projectId)
            : this(Guid.NewGuid(), projectId, null) { }

        public ProjectSourceUpdatedMessage(Guid projectId, UpdaterInfoModel updater)
            : this(Guid.NewGuid(), projectId, updater) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectSourceUpdatedMessage(Guid id, Guid projectId, UpdaterInfoModel updater) : base(id)
        {
            ProjectId = projectId;
            Updater = updater;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public UpdaterInfoModel Updater { get; }
    }
}
