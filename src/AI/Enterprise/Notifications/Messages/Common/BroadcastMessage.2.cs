/*
 * Abstract base for broadcast messages that only forwards the id to MessageBase's key 0.
 */
using System;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common;

[MessagePackObject]
public abstract class BroadcastMessage : MessageBase
{
    [SerializationConstructor]
    protected BroadcastMessage(Guid id) : base(id)
    {
    }
}
