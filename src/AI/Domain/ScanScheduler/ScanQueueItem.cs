/*
 * Mutable scan queue entry with status, scan type, optional agent, the scan result and branch,
 * queuing and finish times, an optional user and access token, and extra key-value parameters.
 */
using Messages.DataContracts.Enums;
using AI.Enterprise.Contracts.ScanScheduler;
using System;
using System.Collections.Generic;
using AI.Domain.Scan.Enums;

namespace AI.Domain.ScanScheduler;

public class ScanQueueItem : ICloneable
{
	public long Id { get; set; }

	public ScanStatusType StatusType { get; set; }

	public ScanType ScanType { get; set; }

	public Guid? AgentId { get; set; }

	public Guid ScanResultId { get; set; }

	public Guid BranchId { get; set; }

	public DateTime QueuingDateTime { get; set; }

	public DateTime? FinishedDateTime { get; set; }

	public Guid? UserId { get; set; }

	public Guid? AccessTokenId { get; set; }
	
	public IReadOnlyCollection<KeyValuePair<string, string>>? AdditionalParameters { get; set; }

	/// <summary>
	/// Copies every property into a new item; AdditionalParameters is assigned by reference, so
	/// both items share one collection.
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
			BranchId = BranchId,
			QueuingDateTime = QueuingDateTime,
			ScanResultId = ScanResultId,
			AdditionalParameters = AdditionalParameters
		};
	}
}
