/*
 * Passes folder as message; maps to 2, unlike plain DirectoryNotFoundException's 1000.
 */
using System.IO;

namespace AI.Common.Exceptions
{
    public class MyDirectoryNotFoundException : DirectoryNotFoundException
    {
        public MyDirectoryNotFoundException(string folder) : base(folder)
        {
        }
    }
}
