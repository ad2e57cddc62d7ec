/*
 * One HTTP client serves four scheduler interfaces: scan agents, the scan queue, starting scans
 * and stopping them, all as relative routes under api. Construction wraps the token provider in a
 * JWT authorization provider for the API URL and initializes the HTTP client. Configure can later
 * re-run that initialization for another token provider, URL or retry settings. Each method issues
 * one GET, POST or DELETE through the base client and returns its task.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Scan.Enums;
using Messages.DataContracts.Enums;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.Models.ScanScheduler;
using Microsoft.Extensions.Logging;
using ScanAgentModel = AI.Enterprise.Contracts.ScanAgentModel;

namespace AI.Enterprise.API.Client.ScanScheduler;

public class ScanSchedulerApiClient : BaseApiHttpClient, IScanAgentServiceApiClient, IScanQueueServiceApiClient, IScanServiceApiClient, IScanStopperApiClient
{
    /// <summary>
    /// Reads the API URL from the provider and defers to the constructor below, with no retry
    /// settings.
    /// </summary>
    public ScanSchedulerApiClient(
        ITokenProvider tokenProvider,
        ILogger<ScanSchedulerApiClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    public ScanSchedulerApiClient(
        ITokenProvider tokenProvider,
        ILogger logger,
        string apiUrl,
        RetryHttpRequestSettings? retrySettings = null) : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger, new HttpClientSettings(true, false, null, null), retrySettings)
    {
        InitializeHttpClient(AuthProvider);
    }

    /// <summary>
    /// Re-runs HTTP client initialization with a fresh JWT authorization provider built from the
    /// given token provider and URL.
    /// </summary>
    public void Configure(ITokenProvider tokenProvider, string apiUrl, RetryHttpRequestSettings? retrySettings = null)
    {
        var authProvider = new AuthorizationProviderByJwtToken(tokenProvider, apiUrl);
        var settings = retrySettings;

        InitializeHttpClient(authProvider, retrySettings: settings);
    }

    public Task<IReadOnlyCollection<ScanAgentModel>> GetAllAgentsAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<IReadOnlyCollection<ScanAgentModel>>("api/scanAgents", cancellationToken: cancellationToken, options: options);
    }

    public Task<int> CountScanAgentsAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<int>("api/scanAgents/count", cancellationToken: cancellationToken, options: options);
    }

    public Task<IReadOnlyCollection<ScanQueueModel>> GetScanQueueAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<IReadOnlyCollection<ScanQueueModel>>($"api/scans", cancellationToken: cancellationToken, options: options);
    }

    public Task SuspendAsync(Guid scanAgentId, bool stopScan, CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
    {
        // The stopScan flag travels in the query string, not the body; bool.ToString yields
        // stopScan=True or stopScan=False.
        var queryParameters = new Dictionary<string, string>
        {
            ["stopScan"] = stopScan.ToString(),
        };

        return PostAsync($"api/scanAgents/{scanAgentId}/pause", queryParameters, cancellationToken: cancellationToken, options: options);
    }

    public Task DeleteInactiveAgentAsync(Guid scanAgentId, CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
    {
        return DeleteAsync($"/api/scanAgents/{scanAgentId}", cancellationToken: cancellationToken, options: options);
    }

    public Task SetActiveAgentAsync(Guid scanAgentId, CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
    {
        return PostAsync($"api/scanAgents/{scanAgentId}/active", cancellationToken: cancellationToken, options: options);
    }

    public Task<bool> HasActiveAgentsAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<bool>("api/scanAgents/hasActive", cancellationToken: cancellationToken, options: options);
    }

    public Task<Guid> StartScanAsync(Guid projectId, ScanType scanType, IReadOnlyCollection<KeyValuePair<string, string>> additionalParameters, CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        // The scan type and the extra key-value parameters go in the request body and the project
        // id goes in the route; the service replies with a Guid.
        var model = new StartScanModel { ScanType = scanType, AdditionalParameters = additionalParameters };
        return PostDataAsync<StartScanModel, Guid>($"api/scans/{projectId}/start", model, cancellationToken: cancellationToken, options: options);
    }

    public Task<bool> StopScanAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        // The scan result id goes in the route and the project id is posted as the body; the reply
        // is read as a bool.
        return PostDataAsync($"api/scans/{scanResultId}/stop", projectId, cancellationToken: cancellationToken, options: options);
    }

    public Task<bool> StopAllScansAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        // The request carries a null body typed as object, and the reply is read as a bool.
        return PostDataAsync<object>("api/scans/stop", null, cancellationToken: cancellationToken, options: options);
    }

    public Task<bool> IsScanSchedulerLockedAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<bool>("api/scans/isSchedulingLocked", cancellationToken: cancellationToken, options: options);
    }
}
