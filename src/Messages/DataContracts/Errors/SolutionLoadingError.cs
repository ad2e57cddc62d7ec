/*
 * Carries one Path string with no existence or format check.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class SolutionLoadingError : ErrorBase
    {
        public string Path { get; set; }
    }
}
