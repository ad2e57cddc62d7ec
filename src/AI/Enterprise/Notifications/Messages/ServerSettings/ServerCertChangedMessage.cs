/*
 * Broadcast notification carrying a CertificateInfoModel when the server certificate changes. It
 * gets a new Guid id unless it is restored through the attributed constructor.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ServerSettings
{
    [MessagePackObject]
    public sealed class ServerCertChangedMessage : BroadcastMessage
    {
        public ServerCertChangedMessage(CertificateInfoModel certificateInfo)
            : this(Guid.NewGuid(), certificateInfo)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ServerCertChangedMessage(Guid id, CertificateInfoModel certificateInfo)
            : base(id)
        {
            CertificateInfo = certificateInfo;
        }

        /// <summary>
        /// Unlike every other message property shown, this one has a public setter, so a handler
        /// can replace the model after construction.
        /// </summary>
        [Key(1)]
        public CertificateInfoModel CertificateInfo { get; set; }
    }
}
