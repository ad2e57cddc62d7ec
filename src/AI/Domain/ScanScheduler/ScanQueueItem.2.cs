/*
 * Mutable queue entry for one scan. It holds the scan's status and type, the project and scan
 * result it belongs to, the optional agent, user and access token, the queuing and finish times,
 * and extra key/value parameters.
 */
using AI.Domain.Scan.Enums;
using System;
using System.Collections.Generic;

namespace AI.Domain.ScanScheduler;

public class ScanQueueItem : ICloneable
{
    public long Id { get; set; }
    public ScanStatusType StatusType { get; set; }
    public ScanType ScanType { get; set; }
    public Guid? AgentId { get; set; }
    public Guid ScanResultId { get; set; }
    public Guid ProjectId { get; set; }
    public DateTime QueuingDateTime { get; set; }
    public DateTime? FinishedDateTime { get; set; }
    public Guid? UserId { get; set; }
    public Guid? AccessTokenId { get; set; }

    public string ProjectName { get; set; }

    public IReadOnlyCollection<KeyValuePair<string,string>> AdditionalParameters { get; set; }

    /// <summary>
    /// Copies every property into a new item. AdditionalParameters is assigned by reference, so the
    /// clone and the original share one collection. The result is typed object to satisfy
    /// ICloneable, so callers must cast it.
    /// </summary>
    public object Clone()
    {
        return new ScanQueueItem
        {
            StatusType = StatusType,
            ScanType = ScanType,
            AgentId = AgentId,
            FinishedDateTime = FinishedDateTime,
            Id = Id,
            UserId = UserId,
            AccessTokenId = AccessTokenId,
            ProjectName = ProjectName,
            ProjectId = ProjectId,
            QueuingDateTime = QueuingDateTime,
            ScanResultId = ScanResultId,
            AdditionalParameters = AdditionalParameters,
        };
    }
}
