/*
 * Holds the agent's authentication port as an unsigned 16-bit number.
 */
using AI.Enterprise.Contracts.SettingsProvider;

namespace AI.Enterprise.Configuration
{
    public class AgentSettings
    {
        public ushort AuthPort { get; set; }
    }
}
