/*
 * Settings holder with the agent authentication port as an unsigned 16-bit number.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class AgentSettings
{
    public ushort AuthPort { get; set; }
}
