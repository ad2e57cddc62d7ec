/*
 * Holds one FileName string; ScanTimeoutError has the identical shape.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ScanTimeout : ErrorBase
    {
        public string FileName { get; set; }
    }
}
