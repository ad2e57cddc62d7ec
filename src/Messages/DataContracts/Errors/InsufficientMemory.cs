/*
 * Carries one FileName string; nothing else is added to ErrorBase.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class InsufficientMemory : ErrorBase
    {
        public string FileName { get; set; }
    }
}
