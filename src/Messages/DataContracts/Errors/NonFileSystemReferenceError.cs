/*
 * Carries a project name and a schema string, both null until set.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class NonFileSystemReferenceError : ErrorBase
    {
        public string ProjectName { get; set; }

        public string Schema { get; set; }
    }
}
