/*
 * Holds one Parameter string, null until set, with no validation.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class IncorrectStartupParameter : ErrorBase
    {
        public string Parameter { get; set; }
    }
}
