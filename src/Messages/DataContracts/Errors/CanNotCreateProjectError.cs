/*
 * An error kind whose only field is a project name.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class CanNotCreateProjectError : ErrorBase
    {
        public string ProjectName { get; set; }
    }
}
