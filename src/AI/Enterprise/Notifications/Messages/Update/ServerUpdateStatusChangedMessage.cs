/*
 * Broadcast notification of a server update's status change, linking it to an update request
 * through UpdateRequestId and adding a text message; the short constructor creates a new Guid id.
 */
using AI.Enterprise.Contracts.Update;
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Update
{
    [MessagePackObject]
    public sealed class ServerUpdateStatusChangedMessage : BroadcastMessage
    {
        public ServerUpdateStatusChangedMessage(UpdateStatusType statusType, Guid updateRequestId, string message) : this(Guid.NewGuid(), statusType, updateRequestId, message)
        {
        }
        
        [JsonConstructor]
        [SerializationConstructor]
        public ServerUpdateStatusChangedMessage(Guid id, UpdateStatusType statusType, Guid updateRequestId, string message) : base(id)
        {
            StatusType = statusType;
            UpdateRequestId = updateRequestId;
            Message = message;
        }

        [Key(1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UpdateStatusType StatusType { get; }

        /// <summary>
        /// Identifies the update request this status refers to and is separate from the message's
        /// own id passed to the base class.
        /// </summary>
        [Key(2)]
        public Guid UpdateRequestId { get; }
        
        [Key(3)]
        public string Message { get; }
    }
}
