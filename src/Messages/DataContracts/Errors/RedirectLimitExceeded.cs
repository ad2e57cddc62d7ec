/*
 * Declares no fields; RedirectFailed is a separate, equally empty type.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class RedirectLimitExceeded : ErrorBase
    {
    }
}
