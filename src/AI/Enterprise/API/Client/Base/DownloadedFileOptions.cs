/*
 * Holds a content type and a SystemPath for a downloaded file.
 */
using AI.Common.PathUtils;

namespace AI.Enterprise.API.Client.Base
{
    public class DownloadedFileOptions
    {
        public string ContentType { get; set; }
        public SystemPath FilePath { get; set; }
    }
}
