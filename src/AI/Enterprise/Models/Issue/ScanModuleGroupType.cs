namespace AI.Enterprise.Models.Issue
{
	/// <summary>
	/// Groups scans by how the issue was found, not by IssueType.
	/// </summary>
	public enum ScanModuleGroupType
	{
		/// <summary>
		/// Issue found from SAST whiteboxwork, source code review
		/// </summary>
		WhiteBox,

		/// <summary>
		/// Issue found from DAST blackbox work (remote scanning), source code is not reviewed
		/// </summary>
		BlackBox,
	}
}
