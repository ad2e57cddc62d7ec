/*
 * Broadcast notification that a new version of one enterprise subsystem was uploaded, giving the
 * subsystem type and a version string; the short constructor assigns a new Guid id.
 */
using AI.Enterprise.Contracts.Update;
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Update
{
    [MessagePackObject]
    public sealed class NewVersionOfProductUploadedMessage : BroadcastMessage
    {
        public NewVersionOfProductUploadedMessage(EnterpriseSubSystemType subSystemType, string version) : this(Guid.NewGuid(), subSystemType, version)
        {
        }
        
        [JsonConstructor]
        [SerializationConstructor]
        public NewVersionOfProductUploadedMessage(Guid id, EnterpriseSubSystemType subSystemType, string version) : base(id)
        {
            SubSystemType = subSystemType;
            Version = version;
        }

        [Key(1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public EnterpriseSubSystemType SubSystemType { get; }

        /// <summary>
        /// The version is kept as the raw string passed in, with no parsing or format check.
        /// </summary>
        [Key(2)]
        public string Version { get; }
    }
}
