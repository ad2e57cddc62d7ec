/*
 * Declares server administration calls: downloading server logs as a stream for an optional date
 * range, reading and replacing the server certificate, and reading and writing proxy settings.
 */
using Messages.DataContracts.GlobalSettings;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using AI.Enterprise.Contracts.Model;

using Messages.DataContracts.GlobalSettings;

namespace AI.Enterprise.Contracts.Clients;

public interface IEnterpriseSettingsProviderApiClient
{
    public Task<Stream> GerServerLogsStreamAsync(
        DateTime? dateFrom,
        DateTime? dateTo,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Takes a certificate file path and its password and, unlike the other members, accepts no
    /// InvokeOptions.
    /// </summary>
    public Task ChangeServerCertificateAsync(
        string certFilePath,
        string certPwd,
        CancellationToken cancellationToken = default);

    public Task<CertificateInfoModel> GerServerCertificateAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Pairs with SetProxySettingsAsync, which accepts the same ProxySettings type.
    /// </summary>
    public Task<ProxySettings> GetProxySettingsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    public Task SetProxySettingsAsync(
        ProxySettings proxySettings,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
