/*
 * Holds a single Path string, unchecked and null by default.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ProjectFileNotFoundError : ErrorBase
    {
        public string Path { get; set; }
    }
}
