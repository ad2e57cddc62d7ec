/*
 * Holds one int ResponseCode, set by its only constructor and still settable afterwards.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class TargetHttpError : ErrorBase
    {
        public TargetHttpError(int responseCode)
        {
            ResponseCode = responseCode;
        }

        public int ResponseCode { get; set; }
    }
}
