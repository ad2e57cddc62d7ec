/*
 * Notification that a project's settings changed. It carries the project id, the settings id and
 * an int hash code of the settings. The hash code is stored as the caller passes it and is not
 * computed here. The short constructor assigns a random message id, and the annotated constructor
 * restores all four values when a message is received.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectSettingsChangedMessage : BroadcastMessage
    {
        public ProjectSettingsChangedMessage(Guid projectId, Guid settingsId, int settingsHashcode)
            : this(Guid.NewGuid(), projectId, settingsId, settingsHashcode) { }

        [JsonConstructor, SerializationConstructor]
        public ProjectSettingsChangedMessage(Guid id, Guid projectId, Guid settingsId, int settingsHashcode)
            : base(id)
        {
            ProjectId = projectId;
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key (2)]
        public Guid SettingsId { get; }

        [Key (3)]
        public int SettingsHashcode { get; }
    }
}
