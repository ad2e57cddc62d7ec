/*
 * Holds a single Path string, null until set, unchecked.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class SolutionFileNotFoundError : ErrorBase
    {
        public string Path { get; set; }
    }
}
