/*
 * Update step that empties the Update folder under Context.OutputFolder and downloads the latest
 * distribution for Context.Product through the update client. It stores the returned file path in
 * Context.DistributePath for the installer steps. Download progress is printed as percentages, and
 * failures are printed and then rethrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using AI.Common.UpdateHost.Client;

namespace AI.Common.UpdateHost.States
{
    public class DownloadState : StateBaseWithClient
    {
        public DownloadState(IUpdateApiProxy downloadClient) : base(downloadClient)
        {
        }

        protected override void InternalBegin()
        {
            // Blocks because StateBase.Begin is synchronous; ConfigureAwait(false) below keeps
            // continuations off any captured context, so this wait cannot deadlock on it.
            DownloadNewVersionAsync().GetAwaiter().GetResult();
        }

        private async Task DownloadNewVersionAsync()
        {
            string output = GetDistrFolder();

            if (!Directory.Exists(output))
            {
                Directory.CreateDirectory(output);
            }

            // Removes leftovers from earlier downloads so the folder holds only the new
            // distribution.
            ClearDirectory(output);

            Console.WriteLine("Starting downloading");

            try
            {
                var progressHandler = new Action<int>(percent =>
                {
                    Console.WriteLine($"Downloading... {percent}%");
                });

                Context.DistributePath = await DownloadClient.DownloadLatestDistrAsync(Context.Product, output, progressHandler).ConfigureAwait(false);

                Console.WriteLine("Downloading is finished");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        private static void ClearDirectory(string path)
        {
            var directoryInfo = new DirectoryInfo(path);

            if (directoryInfo.Exists)
            {
                foreach (var file in directoryInfo.GetFiles())
                {
                    file.Delete();
                }

                foreach (var directory in directoryInfo.GetDirectories())
                {
                    directory.Delete(true);
                }
            }
        }
    }
}
