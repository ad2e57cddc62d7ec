/*
 * Carries a single FileName string, null unless a caller assigns it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class FileNotIncludedInAnyProject : ErrorBase
    {
        public string FileName { get; set; }
    }
}
