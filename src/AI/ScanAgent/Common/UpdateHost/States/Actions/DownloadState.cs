/*
 * Downloads the latest distributive for the context's product into the Update folder under
 * OutputFolder, printing progress percentages. The returned file path is stored in DistributePath
 * for the install step. A download error is printed and rethrown, so it propagates out of
 * StateOrchestrator.Run and ends the chain.
 */
using AI.Common.PathUtils;
using AI.ScanAgent.Common.UpdateHost.Client;
using System;
using System.Threading.Tasks;

namespace AI.ScanAgent.Common.UpdateHost.States.Actions
{
    public class DownloadState : StateBaseWithClient
    {
        public DownloadState(IUpdateApiProxy downloadClient) : base(downloadClient)
        {
        }

        protected override void InternalBegin()
        {
            DownloadNewVersionAsync().GetAwaiter().GetResult();
        }

        private async Task DownloadNewVersionAsync()
        {
            // The folder comes from GetDistrFolder, so OutputFolder must already have been set by
            // the initialization state.
            var distrFolder = GetDistrFolder().RecreateDirectory();

            Console.WriteLine($"Starting downloading");

            try
            {
                void Progress(int percent) => Console.WriteLine($"Downloading... {percent}%");

                Context.DistributePath = await DownloadClient.DownloadLatestDistrAsync(Context.Product, distrFolder, Progress);

                Console.WriteLine($"Downloading is finished");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }
    }
}
