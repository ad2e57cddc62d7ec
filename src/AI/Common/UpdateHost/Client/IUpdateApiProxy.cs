/*
 * Declares the asynchronous calls an update client makes against an update server: reading server
 * status, getting or comparing a product's latest version, and downloading its distributive with
 * progress reports.
 */
using System;
using System.Threading.Tasks;
using AI.Enterprise.Contracts.Update;

namespace AI.Common.UpdateHost.Client
{
    public interface IUpdateApiProxy
    {
        Task<UpdateStatusType> GetServerUpdateStatusAsync();

        Task<string> DownloadLatestDistrAsync(string product, string pathToDownload, Action<int> progress);

        Task<string> GetLatestVersionAsync(string product);

        Task<bool> HasNewVersionAsync(string product, string version);
    }
}
