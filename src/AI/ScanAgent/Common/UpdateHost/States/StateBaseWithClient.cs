/*
 * States that call the update API receive the proxy through their constructor. StateOrchestrator
 * checks for this base class to pass its client.
 */
using AI.ScanAgent.Common.UpdateHost.Client;

namespace AI.ScanAgent.Common.UpdateHost.States
{
    public abstract class StateBaseWithClient : StateBase
    {
        protected IUpdateApiProxy DownloadClient { get; }

        protected StateBaseWithClient(IUpdateApiProxy downloadClient)
        {
            this.DownloadClient = downloadClient;
        }
    }
}
