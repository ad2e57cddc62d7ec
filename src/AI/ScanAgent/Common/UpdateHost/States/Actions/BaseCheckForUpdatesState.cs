/*
 * Before checking for a new version, repeatedly asks the server for its update status. The wait
 * continues while the server reports a database update or a server-and-agents update, for up to
 * about five minutes. It then runs the subclass's CheckNewVersionAsync. The synchronous
 * InternalBegin blocks on this async chain. An error while reading the status is printed and
 * counts as "not updating", so the wait ends at once.
 */
using AI.ScanAgent.Common.UpdateHost.Client;
using AI.Enterprise.Contracts.Update;
using System;
using System.Threading.Tasks;

namespace AI.ScanAgent.Common.UpdateHost.States.Actions
{
    public abstract class BaseCheckForUpdatesState : StateBaseWithClient
    {
        protected abstract Task CheckNewVersionAsync();

        protected BaseCheckForUpdatesState(IUpdateApiProxy downloadClient) : base(downloadClient)
        {
        }

        protected override void InternalBegin()
        {
            InternalBeginAsync().GetAwaiter().GetResult();
        }

        protected async Task InternalBeginAsync()
        {
            await WaitForEntireSystemAsync();
            await CheckNewVersionAsync();
        }

        private async Task WaitForEntireSystemAsync()
        {
            var elapsed = 0;
            var step = 10000;
            var timeout = TimeSpan.FromMinutes(5);
            
            Console.WriteLine($"Checking AIE services are ready");
            
            // The status is checked before the time limit. With a step of 10000 ms and a limit of
            // 300000 ms, there are at most 30 delays, after which the check goes ahead anyway.
            while (await ServerIsUpdatingAsync() && elapsed < timeout.TotalMilliseconds)
            {
                Console.WriteLine($"Server is updating. Wait");
                await Task.Delay(step);
                elapsed += step;
            }
        }

        private async Task<bool> ServerIsUpdatingAsync()
        {
            try
            {
                var status = await DownloadClient.GetServerUpdateStatusAsync();

                // Only these two statuses keep the loop waiting. Any other status ends the wait.
                return status is UpdateStatusType.DataBaseUpdate or UpdateStatusType.UpdateServerAndAgents;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
