/*
 * Carries an integer exit code that is zero until assigned.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ScanAgentError : ErrorBase
    {
        public int ExitCode { get; set; }
    }
}
