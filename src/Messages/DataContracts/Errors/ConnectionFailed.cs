/*
 * An empty ErrorBase subtype; it holds no data of its own.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ConnectionFailed : ErrorBase
    {
    }
}
