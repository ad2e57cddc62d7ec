/*
 * Broadcast notification pairing the enterprise license model with a level that says how close the
 * license is to expiring. The short constructor draws a new message id. Deserializers use the full
 * constructor to keep the one sent.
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
    /// <summary>
    /// Represents license date expiration message.
    /// </summary>
    [MessagePackObject]
    public sealed class LicenseExpirationMessage : BroadcastMessage
    {
        /// <summary>
        /// Neither argument is checked. The level is stored as given, even if it is a value outside
        /// the enum's named members.
        /// </summary>
        public LicenseExpirationMessage(EnterpriseLicenseModel licenseData, LicenseExpirationLevel level)
            : this(Guid.NewGuid(), licenseData, level)
        {
        }

        /// <summary>
        /// JSON and MessagePack both rebuild the message here, so the original id is preserved. The
        /// license goes under key 1 and the level under key 2.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public LicenseExpirationMessage(Guid id, EnterpriseLicenseModel licenseData, LicenseExpirationLevel level)
            : base(id)
        {
            LicenseData = licenseData;
            Level = level;
        }

        /// <summary>
        /// License date.
        /// </summary>
        [Key(1)]
        public EnterpriseLicenseModel LicenseData { get; }

        /// <summary>
        /// License state level.
        /// </summary>
        [Key(2)]
        [JsonConverter(typeof(StringEnumConverter))]
        public LicenseExpirationLevel Level { get; }
    }
}
