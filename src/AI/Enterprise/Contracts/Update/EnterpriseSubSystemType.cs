/*
 * Byte-sized subsystem kinds. The unnumbered members follow Server, so Agent is 1, Viewer is 2 and
 * AgentShell is 3.
 */
namespace AI.Enterprise.Contracts.Update
{
	public enum EnterpriseSubSystemType : byte
	{
		Server = 0,
		Agent,
		Viewer,
		AgentShell
	}
}
