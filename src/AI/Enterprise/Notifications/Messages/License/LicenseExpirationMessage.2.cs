/*
 * Notification pairing license data with an expiration level. The short constructor generates the
 * message id, and the annotated constructor restores it along with both get-only fields when a
 * message is deserialized.
 */
using System;
using AI.Domain.License;
using AI.Enterprise.Models.License;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.License
{
    [MessagePackObject]
    public sealed class LicenseExpirationMessage : BroadcastMessage
    {
        public LicenseExpirationMessage(EnterpriseLicenseModel licenseData, LicenseExpirationLevel level)
            : this(Guid.NewGuid(), licenseData, level) { }

        [JsonConstructor, SerializationConstructor]
        public LicenseExpirationMessage(Guid id, EnterpriseLicenseModel licenseData, LicenseExpirationLevel level) : base(id)
        {
            LicenseData = licenseData;
            Level = level;
        }

        [Key(1)]
        public EnterpriseLicenseModel LicenseData { get; }

        /// <summary>
        /// In JSON the level is written as its enum member name rather than its number. This
        /// attribute belongs to Json.NET and does not change how MessagePack encodes the enum.
        /// </summary>
        [Key(2)]
        [JsonConverter(typeof(StringEnumConverter))]
        public LicenseExpirationLevel Level { get; }
    }
}
