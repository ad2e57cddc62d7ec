/*
 * Broadcast notification carrying a full logging settings model after a change. The short
 * constructor draws a new message id, while deserializers use the full constructor to keep the one
 * sent.
 */
using System;
using AI.Enterprise.Models.Logging;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Logging
{
    /// <summary>
    /// Represents logging options changed message.
    /// </summary>
    [MessagePackObject]
    public sealed class LogSettingsChangedMessage : BroadcastMessage
    {
        /// <summary>
        /// The settings object is stored by reference, so changes the caller makes to it after
        /// construction show through Settings.
        /// </summary>
        public LogSettingsChangedMessage(LogSettingsModel settings)
            : this(Guid.NewGuid(), settings)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The settings go under key 1.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public LogSettingsChangedMessage(Guid id, LogSettingsModel settings)
            : base(id)
        {
            Settings = settings;
        }

        /// <summary>
        /// Settings.
        /// </summary>
        [Key(1)]
        public LogSettingsModel Settings { get; }
    }
}
