/*
 * Holds a single Path string, null by default and unchecked.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class WebSiteDirectoryNotFoundError : ErrorBase
    {
        public string Path { get; set; }
    }
}
