/*
 * Carries one file path string, null until a caller sets it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ErrorWhileDecompiling : ErrorBase
    {
        public string FileToDecompile { get; set; }
    }
}
