/*
 * Broadcast message warning that a server certificate will expire, identified by friendly name and
 * thumbprint and carrying its expiry date; MessagePack keys 1 to 3 follow that order.
 */
using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.SystemManagement
{
    [MessagePackObject]
    public sealed class ServerCertWillExpiredMessage : BroadcastMessage
    {
        [Key(1)]
        public string FriendlyName { get; set; }

        [Key(2)]
        public string Thumbprint { get; set; }

        [Key(3)]
        public DateTime ExpiredDate { get; set; }

        /// <summary>
        /// Gives each newly raised warning a fresh random id, so repeated warnings for the same
        /// certificate are still separate messages.
        /// </summary>
        public ServerCertWillExpiredMessage(string friendlyName, string thumbprint, DateTime expiredDate) :
            this(id: Guid.NewGuid(), friendlyName, thumbprint, expiredDate)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the id from the
        /// payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ServerCertWillExpiredMessage(Guid id, string friendlyName, string thumbprint,
            DateTime expiredDate) : base(id)
        {
            FriendlyName = friendlyName;
            Thumbprint = thumbprint;
            ExpiredDate = expiredDate;
        }
    }
}
