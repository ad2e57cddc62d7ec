/*
 * Client for a scan agent's calls to the scheduler HTTP API. It registers the agent, sends
 * heartbeats and status changes, fetches scan tasks, reports tasks that could not start, and
 * unregisters. The agent id comes either from RegisterAsync or from the constructor and is kept in
 * CurrentAgentId. Every later agent call puts that id in its route, so registration or an explicit
 * id must come before those calls. Each method builds a route and hands the request to the base
 * class helpers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.ScanScheduler;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.ScanScheduler;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.ScanScheduler
{
	public sealed class ScanSchedulerApiAgent : BaseApiHttpClient
	{
		/// <summary>
		/// Written only by the constructor and RegisterAsync; it stays the default Guid until one
		/// of them sets it.
		/// </summary>
		public Guid CurrentAgentId { get; private set; }

		public ScanSchedulerApiAgent(ITokenProvider tokenProvider, ILogger<ScanSchedulerApiAgent> logger, AI.Enterprise.Configuration.Providers.IApiUrlProvider apiUrlProvider)
			: this(tokenProvider, logger, apiUrlProvider.ApiUrl)
		{
		}

		/// <summary>
		/// The chained constructor runs first and initializes the client, and the id is assigned
		/// afterward. This lets a caller supply a known agent id instead of calling RegisterAsync.
		/// </summary>
		public ScanSchedulerApiAgent(ITokenProvider tokenProvider, ILogger logger, string apiUrl, Guid currentAgentId = default(Guid))
			: this(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
		{
			CurrentAgentId = currentAgentId;
			InitializeHttpClient(AuthProvider);
		}

		public ScanSchedulerApiAgent(IAuthorizationProvider authProvider, ILogger logger)
			: base(authProvider, logger, new HttpClientSettings(hasBearerAuth: true, isRetryOnTimeoutEnabled: false))
		{
			InitializeHttpClient(AuthProvider);
		}

		public async Task<Guid> RegisterAsync(RegisterAgentModel agentModel, CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
		{
			CurrentAgentId = await PostDataAsync<RegisterAgentModel, Guid>("api/scanAgents/registration", agentModel, null, DataType.Json, null, cancellationToken, options);
			return CurrentAgentId;
		}

		public Task UnregisterAsync(CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
		{
			// The id is sent twice: once in the route and once as the scanAgentId entry of the
			// parameter dictionary.
			return DeleteAsync($"api/scanAgents/registration/{CurrentAgentId}", new Dictionary<string, string> { ["scanAgentId"] = CurrentAgentId.ToString() }, null, cancellationToken, options);
		}

		public Task SetAliveAsync(CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
		{
			return PostAsync($"api/scanAgents/{CurrentAgentId}/alive", null, null, cancellationToken, options);
		}

		public Task UpdateAgentStatusAsync(ScanAgentStatusType status, Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			UpdateAgentStatusModel model = new UpdateAgentStatusModel
			{
				StatusType = status,
				ProjectId = projectId,
				ScanResultId = scanResultId
			};
			return UpdateAgentStatusInternalAsync(CurrentAgentId, model, cancellationToken, options);
		}

		/// <summary>
		/// Leaves ProjectId and ScanResultId at the model's defaults, for callers that have no
		/// project or scan result to report.
		/// </summary>
		public Task UpdateAgentStatusAsync(ScanAgentStatusType status, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			UpdateAgentStatusModel model = new UpdateAgentStatusModel
			{
				StatusType = status
			};
			return UpdateAgentStatusInternalAsync(CurrentAgentId, model, cancellationToken, options);
		}

		private Task UpdateAgentStatusInternalAsync(Guid scanAgentId, UpdateAgentStatusModel? model, CancellationToken cancellationToken, InvokeOptions options = InvokeOptions.None)
		{
			return PostDataAsync<object>($"api/scanAgents/{scanAgentId}/status", model, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<ScanTaskModel?> GetScanTaskAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return GetDataAsync<ScanTaskModel>($"api/scans/{CurrentAgentId}", null, DataType.Json, null, cancellationToken, options);
		}

		public Task SetScanTaskNotStartedAsync(Guid scanResultId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Keyed by the scan result id rather than CurrentAgentId, and the POST carries no
			// body.
			return PostDataAsync<object>($"api/scans/{scanResultId}/fail", null, null, DataType.Json, null, cancellationToken, options);
		}
	}
}
