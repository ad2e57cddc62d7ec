/*
 * Three broadcast messages report how a report generation session runs: progress with a text and a
 * value, a finish and an error. Each class has a short constructor for senders, which passes a
 * fresh Guid.NewGuid() id to the BroadcastMessage base. Each also has a full constructor that
 * MessagePack and Json.NET use on receipt, so the sender's id is kept. Each class numbers its own
 * MessagePack keys from 1 upward. A new property must take the next free integer, and existing
 * keys must keep their numbers, or older payloads would fill the wrong properties.
 */
using System;
using MessagePack;
using AI.Enterprise.Notifications.Messages.Common;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Report.Queue
{
    [MessagePackObject]
    public sealed class ReportGenerateErrorMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        [Key(3)]
        public string ErrorMessage { get; }

        /// <summary>
        /// Use this when raising a new error; every call gives the message a new id.
        /// </summary>
        public ReportGenerateErrorMessage(Guid sessionId, Guid projectId, string message) : this(Guid.NewGuid(), sessionId, projectId, message)
        {
        }

        /// <summary>
        /// Parameter "message" binds to ErrorMessage through the MessagePack key order; for JSON
        /// it binds through the property name given on the parameter.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateErrorMessage(Guid id, Guid sessionId, Guid projectId, [JsonProperty(nameof(ErrorMessage))] string message) : base(id)
        {
            SessionId = sessionId;
            ErrorMessage = message;
            ProjectId = projectId;
        }
    }

    [MessagePackObject]
    public sealed class ReportGenerateFinishedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Use this when raising a finish; every call gives the message a new id.
        /// </summary>
        public ReportGenerateFinishedMessage(Guid sessionId, Guid projectId) : this(Guid.NewGuid(), sessionId, projectId)
        {
        }

        /// <summary>
        /// The parameter names already match the properties, so Json.NET needs no JsonProperty
        /// attributes here.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateFinishedMessage(Guid id, Guid sessionId, Guid projectId) : base(id)
        {
            SessionId = sessionId;
            ProjectId = projectId;
        }
    }

    [MessagePackObject]
    public sealed class ReportGenerateProgressMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid SessionId { get; }

        [Key(2)]
        public Guid ProjectId { get; }

        [Key(3)]
        public string ProgressMessage { get; }

        [Key(4)]
        public float ProgressValue { get; }

        /// <summary>
        /// Use this when raising progress; every call gives the message a new id.
        /// </summary>
        public ReportGenerateProgressMessage(Guid sessionId, Guid projectId, string message, float value) : this(Guid.NewGuid(), sessionId, projectId, message, value)
        {
        }

        /// <summary>
        /// Json.NET binds message and value to ProgressMessage and ProgressValue through the
        /// JsonProperty names. MessagePack binds them by their position in the key order.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ReportGenerateProgressMessage(Guid id, Guid sessionId, Guid projectId, [JsonProperty(nameof(ProgressMessage))] string message, [JsonProperty(nameof(ProgressValue))] float value) : base(id)
        {
            SessionId = sessionId;
            ProgressMessage = message;
            ProgressValue = value;
            ProjectId = projectId;
        }
    }
}
