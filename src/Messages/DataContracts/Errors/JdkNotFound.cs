/*
 * Three strings: an expected path, an expected version and ExpectedVersionResult, each defaulting
 * to null.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class JdkNotFound : ErrorBase
    {
        public string ExpectedPath { get; set; }

        public string ExpectedVersion { get; set; }

        public string ExpectedVersionResult { get; set; }
    }
}
