/*
 * Notification carrying new log settings. The one-argument constructor assigns a fresh Guid id.
 * The two-argument constructor is marked for both serializers and rebuilds a received message with
 * its original id and settings.
 */
using System;
using AI.Enterprise.Models.Logging;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Logging
{
    [MessagePackObject]
    public sealed class LogSettingsChangedMessage : BroadcastMessage
    {
        public LogSettingsChangedMessage(LogSettingsModel settings) : this(Guid.NewGuid(), settings)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public LogSettingsChangedMessage(Guid id, LogSettingsModel settings) : base(id)
        {
            Settings = settings;
        }

        [Key(1)]
        public LogSettingsModel Settings { get; }
    }
}
