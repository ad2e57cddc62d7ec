/*
 * Broadcast message from an agent reporting whether an incremental-scan check of a scan result
 * against a previous scan result succeeded, for one project.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class IncrementalScanCheckInfoMessage : BroadcastMessage, IAgentProducerMessage
{
    public IncrementalScanCheckInfoMessage(Guid agentId, Guid projectId, Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess)
        : this(Guid.NewGuid(), agentId, projectId, scanResultId, previousScanResultId, isCheckSuccess)
    {
    }

    /// <summary>
    /// Both serializers rebuild the message here, so a received message keeps the sender's id.
    /// Json.NET matches these parameters to the get-only properties by name, which is how they get
    /// values without setters.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public IncrementalScanCheckInfoMessage(Guid id, Guid agentId, Guid projectId, Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess) 
        : base(id) {
        AgentId = agentId;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        PreviousScanResultId = previousScanResultId;
        IsCheckSuccess = isCheckSuccess;
    }

    /// <summary>
    /// MessagePack keys fix the wire layout, so changing or reusing one breaks exchange with peers
    /// that use the old layout.
    /// </summary>
    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }

    [Key(4)]
    public Guid PreviousScanResultId { get; }

    [Key(5)]
    public bool IsCheckSuccess { get; }
}
