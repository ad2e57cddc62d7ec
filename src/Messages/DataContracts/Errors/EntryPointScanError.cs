/*
 * Carries one FileName string, null until set, beyond ErrorBase.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class EntryPointScanError : ErrorBase
    {
        public string FileName { get; set; }
    }
}
