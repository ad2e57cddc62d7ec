/*
 * Broadcast message carrying new enterprise license data; it can be serialized by both MessagePack
 * and Newtonsoft.Json.
 */
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.License
{
    [MessagePackObject]
    public sealed class LicenseChangedMessage : BroadcastMessage
    {
        [Key(1)]
        public Enterprise.License.EnterpriseLicenseData LicenseData { get; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public LicenseChangedMessage(Enterprise.License.EnterpriseLicenseData licenseData) :
            this(id: Guid.NewGuid(), licenseData)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the original id
        /// from the payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public LicenseChangedMessage(Guid id,
            Enterprise.License.EnterpriseLicenseData licenseData) : base(id)
        {
            LicenseData = licenseData;
        }
    }
}
