/*
 * Abstract MessageBase subtype with no members of its own. Its constructor only forwards the Id to
 * the base.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common
{
    [MessagePackObject]
    public abstract class AutoAckQueueMessage : MessageBase
    {
        [SerializationConstructor]
        protected AutoAckQueueMessage(Guid id)
            : base(id)
        {
        }
    }
}
