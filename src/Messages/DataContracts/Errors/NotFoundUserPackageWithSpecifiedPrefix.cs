/*
 * Carries only a Prefix string, null until a caller sets it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class NotFoundUserPackageWithSpecifiedPrefix : ErrorBase
    {
        public string Prefix { get; set; }
    }
}
