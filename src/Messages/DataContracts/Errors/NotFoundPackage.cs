/*
 * Holds a Package string and a Type string, both free-form text.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class NotFoundPackage : ErrorBase
    {
        public string Package { get; set; }

        public string Type { get; set; }
    }
}
