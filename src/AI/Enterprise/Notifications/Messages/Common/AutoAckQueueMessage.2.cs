/*
 * Abstract MessagePack base that adds nothing beyond passing the message id to MessageBase.
 */
using System;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common;

[MessagePackObject]
public abstract class AutoAckQueueMessage : MessageBase
{
    [SerializationConstructor]
    protected AutoAckQueueMessage(Guid id) : base(id)
    {
    }
}
