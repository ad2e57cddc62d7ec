/*
 * Carries one Version string, null until set, with no format check.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class MsBuildToolsNotFoundError : ErrorBase
    {
        public string Version { get; set; }
    }
}
