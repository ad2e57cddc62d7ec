/*
 * Broadcast notification saying a project's settings changed. It carries the project id, the
 * settings id and an integer hash code of the settings. The short constructor draws a new message
 * id. Deserializers use the full constructor so the sent id is kept.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    /// <summary>
    /// Represents project settings chaned message.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectSettingsChangedMessage : BroadcastMessage
    {
        /// <summary>
        /// The hash code is taken as given and never computed or checked here. Any int, including
        /// zero or a negative value, is accepted.
        /// </summary>
        public ProjectSettingsChangedMessage(Guid projectId, Guid settingsId, int settingsHashcode)
            : this(Guid.NewGuid(), projectId, settingsId, settingsHashcode)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The project, settings and hash code go under keys 1 to 3 in
        /// argument order.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSettingsChangedMessage(Guid id, Guid projectId, Guid settingsId, int settingsHashcode)
            : base(id)
        {
            ProjectId = projectId;
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Settings ID.
        /// </summary>
        [Key(2)]
        public Guid SettingsId { get; }

        /// <summary>
        /// Settings hashcode.
        /// </summary>
        [Key(3)]
        public int SettingsHashcode { get; }
    }
}
