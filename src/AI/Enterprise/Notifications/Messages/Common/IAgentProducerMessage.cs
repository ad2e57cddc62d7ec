/*
 * Implemented by messages that also expose an AgentId, which is read-only here.
 */
using System;

namespace AI.Enterprise.Notifications.Messages.Common
{
    public interface IAgentProducerMessage
    {
        Guid AgentId { get; }
    }
}
