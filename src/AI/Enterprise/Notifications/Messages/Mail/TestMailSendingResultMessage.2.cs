/*
 * Notification reporting the outcome of sending a test mail: which test mail it was, who started
 * it, whether it succeeded, and an error text. The short constructor adds a new message id.
 * Deserializers use the five-argument constructor, since every property is get-only.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Mail
{
    [MessagePackObject]
    public sealed class TestMailSendingResultMessage : BroadcastMessage
    {
        public TestMailSendingResultMessage(Guid testMailId, Guid initiatorId, bool success, string errorMessage)
            : this(Guid.NewGuid(), testMailId, initiatorId, success, errorMessage) { }

        [JsonConstructor, SerializationConstructor]
        public TestMailSendingResultMessage(Guid id, Guid testMailId, Guid initiatorId, bool success, string errorMessage) : base(id)
        {
            TestMailId = testMailId;
            InitiatorId = initiatorId;
            Success = success;
            ErrorMessage = errorMessage;
        }

        [Key (1)]
        public Guid TestMailId { get; }

        [Key (2)]
        public Guid InitiatorId { get; }

        [Key (3)]
        public bool Success { get; }

        [Key (4)]
        public string ErrorMessage { get; }
    }
}
