/*
 * Wraps one Message string; the only constructor requires it, though the property stays settable.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class WrongScanSettingsError : ErrorBase
    {
        public WrongScanSettingsError(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
