/*
 * Queue message listing the projects that have active scans. Unlike the broadcast messages, it is
 * unsealed and its constructor has no JsonConstructor attribute.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Scan
{
    [MessagePackObject]
    public class ActiveScansChangedMessage : QueueMessage
    {
        public ActiveScansChangedMessage(Guid[] projectIds)
            : this(Guid.NewGuid(), projectIds)
        {
        }

        [SerializationConstructor]
        public ActiveScansChangedMessage(Guid id, Guid[] projectIds)
            : base(id)
        {
            // The array is kept by reference rather than copied, and a null array is not rejected.
            ProjectIds = projectIds;
        }

        [Key(1)]
        public Guid[] ProjectIds { get; }
    }
}
