/*
 * Root message type holding Id as MessagePack key 0, so subclasses number their keys from 1; the
 * explicit SessionId reads and overwrites that same Id.
 */
using System;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Common;

[MessagePackObject]
public abstract class MessageBase : IMessageBase
{
    [Key(0)]
    public Guid Id { get; private set; }

    /// <summary>
    /// IgnoreMember keeps this alias of Id from being serialized a second time.
    /// </summary>
    [IgnoreMember]
    Guid IMessageBase.SessionId
    {
        get => Id;
        set => Id = value;
    }

    protected MessageBase(Guid id) => Id = id;
}
