/*
 * Abstract MessageBase subtype that adds no members. Its constructor only forwards the Id, which
 * sits at MessagePack key 0.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common
{
    [MessagePackObject]
    public abstract class BroadcastMessage : MessageBase
    {
        [SerializationConstructor]
        protected BroadcastMessage(Guid id)
            : base(id)
        {
        }
    }
}
