/*
 * Carries one Path string, null unless a caller assigns it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class PygrepCustomRulesNotExistError : ErrorBase
    {
        public string Path { get; set; }
    }
}
