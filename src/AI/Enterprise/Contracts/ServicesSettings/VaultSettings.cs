/*
 * Holds a host string, a port kept within 0 to 65535 by ushort, and two integer secret counts.
 */
using System.Runtime.CompilerServices;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class VaultSettings
    {
        public string Host { get; set; }
        public ushort Port { get; set; }
        public int SecretShares { get; set; }
        public int SecretThreshold { get; set; }

    }
}
