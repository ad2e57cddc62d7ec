/*
 * Three strings name a resource, an app directory and AppDirResult; all start null and are freely
 * settable.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class NoResourceToScanInAppDir : ErrorBase
    {
        public string ResourceToScan { get; set; }

        public string AppDir { get; set; }

        public string AppDirResult { get; set; }
    }
}
