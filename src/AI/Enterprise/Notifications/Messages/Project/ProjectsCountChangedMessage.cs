/*
 * Broadcast notification with a new project count as a long. The value is stored unchecked, so
 * zero or negative counts pass through, and each message built through the short constructor gets
 * a fresh Guid id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Project
{
    [MessagePackObject]
    public sealed class ProjectsCountChangedMessage : BroadcastMessage
    {
        public ProjectsCountChangedMessage(long count)
            : this(Guid.NewGuid(), count)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectsCountChangedMessage(Guid id, long count)
            : base(id)
        {
            Count = count;
        }

        [Key(1)]
        public long Count { get; }
    }
}
