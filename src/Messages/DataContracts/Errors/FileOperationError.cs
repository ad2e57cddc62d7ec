/*
 * One FileName string is its only data beyond ErrorBase.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class FileOperationError : ErrorBase
    {
        public string FileName { get; set; }
    }
}
