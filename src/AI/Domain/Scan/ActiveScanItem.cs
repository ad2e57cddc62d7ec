/*
 * Immutable MessagePack record of a running scan, holding its project, scan result and progress,
 * serialized as an array ordered by the integer keys.
 */
using System;
using MessagePack;

namespace AI.Domain.Scan;

[MessagePackObject(false)]
public class ActiveScanItem
{
    [Key(0)]
    public string? ProjectName { get; }
    [Key(1)]
    public Guid ProjectId { get; }
    [Key(2)]
    public Guid ScanResultId { get; }
    [Key(3)]
    public ScanProgress Progress { get; }

    /// <summary>
    /// Deserialization fills the getter-only properties through this constructor.
    /// </summary>
    [SerializationConstructor]
    public ActiveScanItem(string? projectName, Guid projectId, Guid scanResultId, ScanProgress progress)
    {
        ProjectName = projectName;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Progress = progress;
    }
}
