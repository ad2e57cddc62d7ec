/*
 * Broadcast notification carrying the current enterprise license model after a change. The short
 * constructor draws a new message id, while deserializers use the full constructor to keep the one
 * sent.
 */
using System;
using AI.Enterprise.Models.License;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.License
{
    /// <summary>
    /// Represents license changed message.
    /// </summary>
    [MessagePackObject]
    public sealed class LicenseChangedMessage : BroadcastMessage
    {
        /// <summary>
        /// The license model is stored by reference as given. Nothing here checks it for null.
        /// </summary>
        public LicenseChangedMessage(EnterpriseLicenseModel licenseData)
            : this(Guid.NewGuid(), licenseData)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The license model goes under key 1 and is serialized with
        /// whatever rules its own type defines.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public LicenseChangedMessage(Guid id, EnterpriseLicenseModel licenseData)
            : base(id)
        {
            LicenseData = licenseData;
        }

        /// <summary>
        /// License data.
        /// </summary>
        [Key(1)]
        public EnterpriseLicenseModel LicenseData { get; }
    }
}
