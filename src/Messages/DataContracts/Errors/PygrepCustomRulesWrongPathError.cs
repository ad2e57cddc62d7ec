/*
 * Same single Path field as PygrepCustomRulesNotExistError; only the type differs.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class PygrepCustomRulesWrongPathError : ErrorBase
    {
        public string Path { get; set; }
    }
}
