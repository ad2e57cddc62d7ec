/*
 * Holds one FileName string; ScanTimeout has the identical shape.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ScanTimeoutError : ErrorBase
    {
        public string FileName { get; set; }
    }
}
