/*
 * Adds nothing to ErrorBase; callers tell it apart only by type.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ComposerError : ErrorBase
    {
    }
}
