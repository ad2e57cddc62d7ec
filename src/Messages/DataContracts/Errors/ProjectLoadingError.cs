/*
 * Carries one Path string, null until set, with no validation.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ProjectLoadingError : ErrorBase
    {
        public string Path { get; set; }
    }
}
