/*
 * Immutable MessagePack record that ties a project's name and id to a scan result id and that
 * scan's current ScanProgress. The properties are get-only, so MessagePack rebuilds it through the
 * constructor marked SerializationConstructor, matching keys 0–3 to its parameters.
 */
using System;
using MessagePack;

namespace AI.Domain.Scan;

[MessagePackObject]
public class ActiveScanItem
{
    [MessagePack.Key(0)]
    public string ProjectName { get; }

    [MessagePack.Key(1)]
    public Guid ProjectId { get; }
    
    [MessagePack.Key(2)]
    public Guid ScanResultId { get; }
    
    [MessagePack.Key(3)]
    public ScanProgress Progress { get; }
    
    [SerializationConstructor]
    public ActiveScanItem(string projectName, Guid projectId, Guid scanResultId, ScanProgress progress)
    {
        ProjectName = projectName;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Progress = progress;
    }
}
