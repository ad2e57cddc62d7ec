/*
 * Notification carrying an updated enterprise license model. New messages take a random Guid id.
 * The two-argument constructor, used by Json.NET and MessagePack, restores a received id and the
 * license data, which cannot be set afterwards.
 */
using System;
using AI.Enterprise.Models.License;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.License
{
    [MessagePackObject]
    public sealed class LicenseChangedMessage : BroadcastMessage
    {
        public LicenseChangedMessage(EnterpriseLicenseModel licenseData)
            : this(Guid.NewGuid(), licenseData) { }

        [JsonConstructor, SerializationConstructor]
        public LicenseChangedMessage(Guid id, EnterpriseLicenseModel licenseData) : base(id)
        {
            LicenseData = licenseData;
        }

        [Key(1)]
        public EnterpriseLicenseModel LicenseData { get; }
    }
}
