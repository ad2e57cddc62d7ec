/*
 * Update-check state that, when begun, waits until the server stops updating or five minutes pass,
 * then runs the subclass's CheckNewVersionAsync. Begin is synchronous because InternalBegin blocks
 * on the async path.
 */
using System;
using System.Threading.Tasks;
using AI.Common.UpdateHost.Client;
using AI.Enterprise.Contracts.Update;

namespace AI.Common.UpdateHost.States
{
    public abstract class BaseCheckForUpdatesState : StateBaseWithClient
    {
        public BaseCheckForUpdatesState(IUpdateApiProxy downloadClient) : base(downloadClient)
        {
        }

        #region Overrides

        protected abstract Task CheckNewVersionAsync();

        protected override void InternalBegin()
        {
            InternalBeginAsync().GetAwaiter().GetResult();
        }
        #endregion

        protected async Task InternalBeginAsync()
        {
            await WaitForEntireSystemAsync().ConfigureAwait(false);

            await CheckNewVersionAsync().ConfigureAwait(false);
        }

        private async Task WaitForEntireSystemAsync()
        {
            Console.WriteLine("Checking AIE services are ready");

            // make wait cycle if server is updating
            int elapsed = 0;
            const int step = 10000;
            int timeout = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
            // The status is queried before the timeout test, so the loop makes at most 31 queries
            // and 30 ten-second waits: after the 30th wait elapsed is 300000, and the 31st query
            // ends the loop.
            while (await ServerIsUpdatingAsync().ConfigureAwait(false) && elapsed < timeout)
            {
                Console.WriteLine("Server is updating. Wait");
                await Task.Delay(step).ConfigureAwait(false);
                elapsed += step;
            }
        }

        private async Task<bool> ServerIsUpdatingAsync()
        {
            try
            {
                var serverUpdateStatus = await DownloadClient.GetServerUpdateStatusAsync().ConfigureAwait(false);
                return serverUpdateStatus == UpdateStatusType.Updating || serverUpdateStatus == UpdateStatusType.Restarting;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
