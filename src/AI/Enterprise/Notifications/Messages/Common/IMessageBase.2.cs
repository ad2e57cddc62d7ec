/*
 * Contract exposing a settable SessionId, which MessageBase maps onto its own Id.
 */
using System;

namespace AI.Enterprise.Notifications.Messages.Common;

public interface IMessageBase
{
    Guid SessionId { get; set; }
}
