/*
 * Holds all offending parameters in one string, not a list.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class IncompatibleStartupParameters : ErrorBase
    {
        public string Parameters { get; set; }
    }
}
