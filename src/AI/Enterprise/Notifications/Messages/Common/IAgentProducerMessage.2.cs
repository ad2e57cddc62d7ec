/*
 * Contract exposing an agent Guid, implemented by the issue description and metadata messages.
 */
using System;

namespace AI.Enterprise.Notifications.Messages.Common;

public interface IAgentProducerMessage
{
    Guid AgentId { get; }
}
