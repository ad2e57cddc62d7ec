/*
 * Shared context passed between update states: output and distribution paths, exit code, product,
 * current and new versions, and the raw arguments. Only Product and Args are read-only.
 */
using AI.Common.PathUtils;

namespace AI.ScanAgent.Common.UpdateHost.States.Interfaces
{
    public interface IStateContext
    {
        SystemPath OutputFolder { get; set; }
        int ExitCode { get; set; }
        string Product { get; }

        SystemPath DistributePath { get; set; }

        string CurrentVersion { get; set; }
        bool HasNewVersion { get; set; }
        string NewVersion { get; set; }

        string[] Args { get; }

    }
}
