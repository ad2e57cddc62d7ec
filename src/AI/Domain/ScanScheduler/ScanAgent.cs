/*
 * Mutable scan agent model holding status, identity, activity times, the scan, project and branch
 * it is bound to, and its tags.
 */
#region
using AI.Enterprise.Contracts;

using System;
using System.Collections.Generic;
using AI.Domain.Tags;

#endregion

namespace AI.Domain.ScanScheduler
{
	public class ScanAgent
	{
		public Guid Id { get; set; }

		public ScanAgentStatusType StatusType { get; set; }

		public string? Name { get; set; }
		public string? Version { get; set; }

		public DateTime RegisteredDateTime { get; set; }

		public DateTime LastActiveDateTime { get; set; }

		public Guid? ScanResultId { get; set; }
		public Guid? ProjectId { get; set; }

		public Guid? BranchId { get; set; }

		public List<Tag>? Tags { get; set; }

		/// <summary>
		/// Copies every field, but the copy and the original share one Tags list.
		/// </summary>
		public ScanAgent ShallowCopy()
		{
			return (ScanAgent)MemberwiseClone();
		}
	}
}
