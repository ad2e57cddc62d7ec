/*
 * Declares no members; it is recognised only by its type.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ProxyError : ErrorBase
    {
    }
}
