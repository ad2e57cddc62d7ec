/*
 * Broadcast notification that a project's issue tracker settings changed. It carries the project
 * id, the settings id and an int hash supplied by the caller, and nothing here computes or checks
 * that hash.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.IssueTracker
{
    [MessagePackObject]
    public sealed class IssueTrackerIntegrationChangedMessage : BroadcastMessage
    {
        public IssueTrackerIntegrationChangedMessage(Guid projectId, Guid settingsId, int settingsHashcode)
            : this(Guid.NewGuid(), projectId, settingsId, settingsHashcode)
        {
        }

        /// <summary>
        /// Json.NET matches these parameter names to the property names, so renaming only one side
        /// leaves that value unset when JSON is deserialized.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public IssueTrackerIntegrationChangedMessage(Guid id, Guid projectId, Guid settingsId, int settingsHashcode)
            : base(id)
        {
            ProjectId = projectId;
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid SettingsId { get; }

        [Key(3)]
        public int SettingsHashcode { get; }
    }
}
