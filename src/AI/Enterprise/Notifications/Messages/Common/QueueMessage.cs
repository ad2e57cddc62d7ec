/*
 * Abstract MessageBase subtype with no members of its own. Its constructor just passes the Id
 * through.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common
{
    [MessagePackObject]
    public abstract class QueueMessage : MessageBase
    {
        [SerializationConstructor]
        protected QueueMessage(Guid id)
            : base(id)
        {
        }
    }
}
