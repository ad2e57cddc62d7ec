using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Mail
{
    /// <summary>
    /// Represents test mail sending result message.
    /// </summary>
    [MessagePackObject]
    public sealed class TestMailSendingResultMessage : BroadcastMessage
    {
        /// <summary>
        /// New id per call. Success and errorMessage are stored independently; nothing here
        /// requires a message on failure or none on success.
        /// </summary>
        public TestMailSendingResultMessage(Guid testMailId, Guid initiatorId, bool success, string errorMessage)
            : this(Guid.NewGuid(), testMailId, initiatorId, success, errorMessage)
        {
        }

        /// <summary>
        /// Deserialization entry; keeps the transmitted id. InitiatorId names the user who started
        /// the test.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public TestMailSendingResultMessage(Guid id, Guid testMailId, Guid initiatorId, bool success, string errorMessage)
            : base(id)
        {
            TestMailId = testMailId;
            InitiatorId = initiatorId;
            Success = success;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Test mail identifier.
        /// </summary>
        [Key(1)]
        public Guid TestMailId { get; }

        /// <summary>
        /// Identifier of user who initiate test mail sending.
        /// </summary>
        [Key(2)]
        public Guid InitiatorId { get; }

        /// <summary>
        /// Indicates whether the mail sending is successful.
        /// </summary>
        [Key(3)]
        public bool Success { get; }

        /// <summary>
        /// Error message if any occurred.
        /// </summary>
        [Key(4)]
        public string ErrorMessage { get; }
    }
}
