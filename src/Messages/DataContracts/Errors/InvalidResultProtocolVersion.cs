/*
 * Records a requested version string and the version string used in its place.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class InvalidResultProtocolVersion : ErrorBase
    {
        public string RequestedVersion { get; set; }

        public string VersionUsedInstead { get; set; }
    }
}
