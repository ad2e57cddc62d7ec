/*
 * Broadcast message carrying details of the server certificate after it changed, stored under
 * MessagePack key 1.
 */
using AI.Enterprise.Contracts.Model;

using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.SystemManagement
{
    [MessagePackObject]
    public sealed class ServerCertChangedMessage : BroadcastMessage
    {
        [Key(1)]
        public CertificateInfoModel CertificateInfo { get; set; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public ServerCertChangedMessage(CertificateInfoModel certificateInfo) : this(id: Guid.NewGuid(),
            certificateInfo)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the original id
        /// from the payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ServerCertChangedMessage(Guid id, CertificateInfoModel certificateInfo) : base(id) =>
            CertificateInfo = certificateInfo;
    }
}
