/*
 * Broadcast notification that a project's permission settings changed, carrying an integer hash of
 * those settings alongside the project id; the short constructor adds a new Guid as id.
 */
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    [MessagePackObject]
    public sealed class PermissionsSettingsChangedMessage : BroadcastMessage
    {
        public PermissionsSettingsChangedMessage(Guid projectId, int rulesHashcode) : this(Guid.NewGuid(), projectId, rulesHashcode)
        {
        }

        /// <summary>
        /// This parameter is named permissionsHashcode, unlike the short constructor's, because
        /// JSON binding matches it to the PermissionsHashcode property by name.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public PermissionsSettingsChangedMessage(Guid id, Guid projectId, int permissionsHashcode) : base(id)
        {
            ProjectId = projectId;
            PermissionsHashcode = permissionsHashcode;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public int PermissionsHashcode { get; }
    }
}
