/*
 * Carries only a CoreType string, null unless a caller sets it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ScanGlobalTimeoutError : ErrorBase
    {
        public string CoreType { get; set; }
    }
}
