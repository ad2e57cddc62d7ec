/*
 * Shared mutable state passed from step to step. Product and arguments are fixed at construction,
 * while versions, paths, the output folder and the exit code are filled in by the steps.
 */
namespace AI.Common.UpdateHost.States
{
    public class StateContext : IStateContext
    {
        public string CurrentVersion { get; set; }

        public bool HasNewVersion { get; set; }

        public string NewVersion { get; set; }

        public string DistributePath { get; set; }

        public int ExitCode { get; set; }

        public string OutputFolder { get; set; }

        public string Product { get; }

        public string[] Args { get; }

        public StateContext(string product, string[] args)
        {
            Product = product;
            Args = args;
        }
    }
}
