/*
 * Broadcast message reporting a scan agent's new status, together with its current scan progress
 * and the name of the project it is working on.
 */
using System;
using AI.Domain.ScanScheduler;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentStatusChangedMessage: BroadcastMessage
{
    public ScanAgentStatusChangedMessage(Guid scanAgentId, ScanAgentStatusType statusType, ScanProgressModel progress, string projectName)
        : this(Guid.NewGuid(), scanAgentId, statusType, progress, projectName)
    {
        
    }
    
    /// <summary>
    /// The shared rebuild path for both serializers. Json.NET pairs these parameters by name with
    /// the get-only properties.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanAgentStatusChangedMessage(Guid id, Guid scanAgentId, ScanAgentStatusType statusType, ScanProgressModel progress, string projectName) : base(id)
    {
        ScanAgentId = scanAgentId;
        StatusType = statusType;
        Progress = progress;
        ProjectName = projectName;
    }
    
    [Key(1)]
    public Guid ScanAgentId { get; }
    
    /// <summary>
    /// Json.NET writes the status as its enum member name, so renaming a ScanAgentStatusType member
    /// changes the JSON output. MessagePack does not read this attribute.
    /// </summary>
    [Key(2)]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAgentStatusType StatusType { get; }
    
    [Key(3)]
    public ScanProgressModel Progress { get; }
    
    [Key(4)]
    public string ProjectName { get; }
}
