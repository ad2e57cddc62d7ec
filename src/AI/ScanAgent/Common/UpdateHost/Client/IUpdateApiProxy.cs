/*
 * Client-side contract for update calls: it gets the server's update status, looks up a product's
 * latest version, checks a given version against that, and downloads the latest distribution while
 * reporting integer progress through a callback.
 */
using System;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Enterprise.Contracts.Update;

namespace AI.ScanAgent.Common.UpdateHost.Client
{
    public interface IUpdateApiProxy
    {
        Task<UpdateStatusType> GetServerUpdateStatusAsync();

        Task<SystemPath> DownloadLatestDistrAsync(string product, SystemPath pathToDownload, Action<int> progress);
        Task<string> GetLatestVersionAsync(string product);
        Task<bool> HasNewVersionAsync(string product, string version);
    }
}
