/*
 * Broadcast message announcing that a scan agent was deleted, identified only by the agent's id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentDeletedMessage: BroadcastMessage
{
    /// <summary>
    /// Each call creates a new message id. The agent id is the only payload.
    /// </summary>
    public ScanAgentDeletedMessage(Guid scanAgentId) : this(Guid.NewGuid(), scanAgentId)
    {
        
    }
    
    [JsonConstructor, SerializationConstructor]
    public ScanAgentDeletedMessage(Guid id, Guid scanAgentId) : base(id)
    {
        ScanAgentId = scanAgentId;
    }
    
    [Key(1)]
    public Guid ScanAgentId { get; }
}
