/*
 * Scan agent plus the names of its project and branch and its scan progress.
 */
using AI.Domain.Scan;

namespace AI.Domain.ScanScheduler;

public class ScanAgentWithScanSource : ScanAgent
{
	public string? ProjectName { get; set; }
	public string? BranchName { get; set; }

	public ScanProgress? Progress { get; set; }
}
