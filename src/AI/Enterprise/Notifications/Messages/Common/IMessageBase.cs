/*
 * Exposes a settable SessionId; MessageBase backs it with its own Id.
 */
using System;

namespace AI.Enterprise.Notifications.Messages.Common
{
    public interface IMessageBase
    {
        Guid SessionId { get; set; }
    }
}
