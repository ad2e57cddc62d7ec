/*
 * Holds an expected path and a core type, both plain strings.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class CoreNotFound : ErrorBase
    {
        public string ExpectedPath { get; set; }

        public string CoreType { get; set; }
    }
}
