/*
 * Records two path strings, PathToJavaArchive and UnpackedDir, with no checks on either.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class UnpackNameCollision : ErrorBase
    {
        public string PathToJavaArchive { get; set; }

        public string UnpackedDir { get; set; }
    }
}
