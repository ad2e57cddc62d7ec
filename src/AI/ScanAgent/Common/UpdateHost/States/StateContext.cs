/*
 * Mutable data shared across states. Initialization sets the current version and output folder,
 * the download step sets DistributePath, and the install step may set ExitCode, which stays 0 (Ok)
 * unless set. Product and Args are fixed at construction.
 */
using AI.Common.PathUtils;
using AI.ScanAgent.Common.UpdateHost.States.Interfaces;

namespace AI.ScanAgent.Common.UpdateHost.States
{
    public class StateContext : IStateContext
    {
        public string CurrentVersion { get; set; }
        public bool HasNewVersion { get; set; }
        public string NewVersion { get; set; }
        public SystemPath DistributePath { get; set; }
        public int ExitCode { get; set; }
        public SystemPath OutputFolder { get; set; }

        public string Product { get; }
        public string[] Args { get; }

        public StateContext(string product, string[] args)
        {
            Product = product;
            Args = args;
        }
    }
}
