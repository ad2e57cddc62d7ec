/*
 * Five string fields, all null by default, describe a version, architecture, name and two
 * expectations; no constructor ties them.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class JavaVersionError : ErrorBase
    {
        public string Version { get; set; }

        public string Architecture { get; set; }

        public string Name { get; set; }

        public string Expected { get; set; }

        public string ExpectedResult { get; set; }
    }
}
