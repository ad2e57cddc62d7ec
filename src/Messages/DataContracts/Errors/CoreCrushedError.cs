/*
 * Pairs an int exit code with a core type string; the only constructor fills both, so no
 * parameterless instance exists.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class CoreCrushedError : ErrorBase
    {
        public CoreCrushedError(int exitCode, string coreType)
        {
            ExitCode = exitCode;
            CoreType = coreType;
        }

        public int ExitCode { get; set; }

        public string CoreType { get; set; }
    }
}
