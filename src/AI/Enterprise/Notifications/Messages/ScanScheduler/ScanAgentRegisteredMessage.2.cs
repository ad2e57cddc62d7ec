/*
 * Broadcast message announcing that a scan agent was registered, identified by the agent's id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentRegisteredMessage: BroadcastMessage
{
    public ScanAgentRegisteredMessage(Guid scanAgentId) : this(Guid.NewGuid(), scanAgentId)
    {
        
    }
    
    /// <summary>
    /// Json.NET and MessagePack both rebuild through this constructor, so a received message keeps
    /// the sender's id.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanAgentRegisteredMessage(Guid id, Guid scanAgentId) : base(id)
    {
        ScanAgentId = scanAgentId;
    }
    
    [Key(1)]
    public Guid ScanAgentId { get; }
}
