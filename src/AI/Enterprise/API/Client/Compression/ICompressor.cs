using System;
using System.Threading;

namespace AI.Enterprise.API.Client.Compression {
    /// <summary>
    /// Compress and decompress files and folders.
    /// </summary>
    public interface ICompressor {
        /// <summary>
        /// Compress file.
        /// </summary>
        /// <param name="sourceFile">Source file to compress.</param>
        /// <param name="destinationFile">Destination file.</param>
        void CompressFile(string sourceFile, string destinationFile);

        /// <summary>
        /// Compress folder.
        /// </summary>
        /// <param name="sourceFolder">Source folder to compress.</param>
        /// <param name="destinationFile">Destination file.</param>
        /// <param name="includeRootDirectory">Pack folder with contents if TRUE; or only folder's contents packing if FALSE.</param>
        void CompressFolder(string sourceFolder, string destinationFile, bool includeRootDirectory = false);

        /// <summary>
        /// Decompress file to folder.
        /// </summary>
        /// <param name="sourceFile">Source file to decompress.</param>
        /// <param name="destinationFolder">Destination folder to place extracted content in.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="unpackProgress">Progress callback in percents.</param>
        void DecompressFolder(string sourceFile, string destinationFolder, CancellationToken cancellationToken, Action<int> unpackProgress = null);
    }
}
