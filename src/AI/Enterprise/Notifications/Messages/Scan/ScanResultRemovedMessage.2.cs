/*
 * Broadcast message from an agent saying a scan result was removed, with a flag telling whether
 * its group was deleted as well.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanResultRemovedMessage : BroadcastMessage, IAgentProducerMessage
{
    /// <summary>
    /// Here scanResultId comes before projectId, the reverse of the other scan messages. Both are
    /// Guid, so swapped arguments still compile.
    /// </summary>
    public ScanResultRemovedMessage(Guid agentId, Guid scanResultId, Guid projectId, bool deleteGroup)
        : this(Guid.NewGuid(), agentId, scanResultId, projectId, deleteGroup)
    {
    }

    [JsonConstructor, SerializationConstructor]
    public ScanResultRemovedMessage(Guid id, Guid agentId, Guid scanResultId, Guid projectId, bool deleteGroup)
        : base(id)
    {
        AgentId = agentId;
        ScanResultId = scanResultId;
        ProjectId = projectId;
        DeleteGroup = deleteGroup;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ScanResultId { get; }

    [Key(3)]
    public Guid ProjectId { get; }

    [Key(4)]
    public bool DeleteGroup { get; }
}
