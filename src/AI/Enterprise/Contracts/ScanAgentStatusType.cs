/*
 * Scan agent states, with Pending as the zero default value.
 */
namespace AI.Enterprise.Contracts
{
	public enum ScanAgentStatusType
	{
		Pending = 0,
		Scan = 1,
		Suspend = 2,
		Inactive = 3,
		Update = 4,
		Stopping = 5
	}
}
