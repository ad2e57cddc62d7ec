/*
 * Holds one FileName string with no format or existence check.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class FileNotFoundNetCoreError : ErrorBase
    {
        public string FileName { get; set; }
    }
}
