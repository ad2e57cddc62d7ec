/*
 * Broadcast notification reporting a server update's current stage, an integer progress value and
 * an optional text; the short constructor draws a new Guid id, and the other restores a received
 * one.
 */
using AI.Enterprise.Contracts.Update;
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Update
{
    [MessagePackObject]
    public sealed class ServerUpdateProgressChangedMessage : BroadcastMessage
    {
        /// <summary>
        /// Leaving out message gives a null Message; the deserializing constructor has the same
        /// default, so JSON without a message field also yields null.
        /// </summary>
        public ServerUpdateProgressChangedMessage(UpdateStageType stageType, int progress, string message = null) : this(Guid.NewGuid(), stageType, progress, message)
        {
        }
        
        [JsonConstructor]
        [SerializationConstructor]
        public ServerUpdateProgressChangedMessage(Guid id, UpdateStageType stageType, int progress, string message = null) : base(id)
        {
            StageType = stageType;
            Message = message;
            Progress = progress;
        }

        [Key(1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UpdateStageType StageType { get; }

        [Key(2)]
        public int Progress { get; }
        
        [Key(3)]
        public string Message { get; }
    }
}
