/*
 * Subclass of DirectoryNotFoundException whose message is the text of the missing SystemPath, so
 * handlers for the standard type also catch it.
 */
using AI.Common.PathUtils;
using System.IO;

namespace AI.ScanAgent.Common.Exceptions
{
    public class MyDirectoryNotFoundException : DirectoryNotFoundException
    {
        public MyDirectoryNotFoundException(SystemPath folder) : base(folder.ToString())
        {
        }
    }
}
