/*
 * Names a dependency by name and version string, both null until set.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class NotFoundDependency : ErrorBase
    {
        public string Name { get; set; }

        public string Version { get; set; }
    }
}
