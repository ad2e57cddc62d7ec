/*
 * Root of the message types. It holds the Id at MessagePack key 0 and presents that same Id as
 * IMessageBase.SessionId.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common
{
    [MessagePackObject]
    public abstract class MessageBase : IMessageBase
    {
        [Key(0)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Not serialized, because it aliases Id. Setting SessionId through the interface
        /// overwrites Id, the only write path besides the constructor.
        /// </summary>
        [IgnoreMember]
        Guid IMessageBase.SessionId { get => Id; set => Id = value; }

        protected MessageBase(Guid id)
        {
            Id = id;
        }
    }
}
