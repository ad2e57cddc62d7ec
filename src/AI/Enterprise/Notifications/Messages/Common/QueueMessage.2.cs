/*
 * Abstract base for queue messages that only forwards its id to MessageBase.
 */
using System;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common;

[MessagePackObject]
public abstract class QueueMessage : MessageBase
{
    [SerializationConstructor]
    protected QueueMessage(Guid id) : base(id)
    {
    }
}
