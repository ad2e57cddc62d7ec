/*
 * Client for the settings provider service's HTTP API, covering stored credentials, the
 * access-token salt, general, log, authentication-provider and scan scheduler settings, plus a
 * health probe. Credential reads return the raw response text and leave deserialization to the
 * caller. Credential writes first serialize the ICredentials object with Newtonsoft.Json, either
 * alone or inside a model that also carries the credentials type. Project-scoped credentials live
 * under api/credentials/projects/{projectId} and shared ones under api/credentials/global. Every
 * call goes through the base class request helpers after the constructor has initialized the HTTP
 * client with a JWT-based authorization provider.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.CredentialsContracts;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.Credentials;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.Logging;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Models.SettingsProvider;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace AI.Enterprise.API.Client.Settings
{
	public sealed partial class SettingsProviderClient : BaseApiHttpClient, ICredentialsClient, IMailCredentialsClient, ISourceControlCredentialsClient, IBlackBoxCredentialsClient, IProxyCredentialsClient, IIssueTrackerCredentialsClient, IProjectCredentialsClient, ISettingsClient
	{
		/// <summary>
		/// Returns the body as a string rather than a typed value; PutAccessTokensSaltAsync writes
		/// to the same route.
		/// </summary>
		public Task<string?> ReadAccessTokensSaltAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return GetAsStringAsync("api/credentials/global/accessTokenSalt", null, null, cancellationToken, DataType.Json, options);
		}

		/// <summary>
		/// Returns the bool from the base write helper, as every credential write in this class
		/// does.
		/// </summary>
		public Task<bool> PutAccessTokensSaltAsync(string salt, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return PutDataAsync("api/credentials/global/accessTokenSalt", salt, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetBlackBoxCredentialsAsync(Guid id, Guid projectId, CredentialsType type, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// The type goes as a parameter named type, using the enum's ToString, so for defined
			// members the member name is sent, not its numeric value.
			return GetAsStringAsync($"api/credentials/projects/{projectId}/bb/{id}", new Dictionary<string, string> { ["type"] = type.ToString() }, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateBlackBoxCredentialsAsync(Guid id, Guid projectId, CredentialsType type, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Credentials are stored as a JSON string inside the model. A null credentials value
			// serializes to the text null rather than leaving the field unset.
			BlackBoxCredentialsModel data = new BlackBoxCredentialsModel
			{
				Type = type,
				Credentials = JsonConvert.SerializeObject(credentials)
			};
			return PutDataAsync($"api/credentials/projects/{projectId}/bb/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetBlackBoxProxyCredentialsAsync(Guid id, Guid projectId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Black-box proxy entries take no type, so no parameter dictionary is passed.
			return GetAsStringAsync($"api/credentials/projects/{projectId}/bbproxy/{id}", null, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateBlackBoxProxyCredentialsAsync(Guid id, Guid projectId, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Unlike the black-box update, there is no wrapper model: the serialized JSON string
			// itself is the request body.
			string data = JsonConvert.SerializeObject(credentials);
			return PutDataAsync($"api/credentials/projects/{projectId}/bbproxy/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetIssueTrackerCredentialsAsync(Guid id, CredentialsType type, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// The route is global with no project id, but the type is still sent as a parameter,
			// as it is for the project-scoped kinds.
			return GetAsStringAsync($"api/credentials/global/tracker/{id}", new Dictionary<string, string> { ["type"] = type.ToString() }, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateIssueTrackerCredentialsAsync(Guid id, CredentialsType type, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			IssueTrackerCredentialsModel data = new IssueTrackerCredentialsModel
			{
				Type = type,
				Credentials = JsonConvert.SerializeObject(credentials)
			};
			return PutDataAsync($"api/credentials/global/tracker/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetMailCredentialsAsync(Guid id, Guid projectId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return GetAsStringAsync($"api/credentials/projects/{projectId}/mail/{id}", null, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateMailCredentialsAsync(Guid id, Guid projectId, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Uses the same string-as-body pattern as the proxy and black-box proxy updates.
			string data = JsonConvert.SerializeObject(credentials);
			return PutDataAsync($"api/credentials/projects/{projectId}/mail/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<bool> DeleteProjectCredentialsAsync(Guid projectId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Targets the whole project's credentials route, not a single entry within it.
			return DeleteAsync($"api/credentials/projects/{projectId}", null, null, cancellationToken, options);
		}

		public Task<bool> DeleteMailCredentialsAsync(Guid mailProfileId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Routed by mail profile id outside the projects path, even though reading and writing
			// mail credentials take a project id.
			return DeleteAsync($"api/credentials/mail/{mailProfileId}", null, null, cancellationToken, options);
		}

		public Task<string?> GetProxyCredentialsAsync(Guid id, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Global proxy credentials, unlike the black-box proxy ones, need no project id.
			return GetAsStringAsync($"api/credentials/global/proxy/{id}", null, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateProxyCredentialsAsync(Guid id, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			string data = JsonConvert.SerializeObject(credentials);
			return PutDataAsync($"api/credentials/global/proxy/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetReportCredentialsAsync(Guid id, Guid globalSettingsId, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Both ids travel as parameters on a fixed route rather than as path segments.
			return GetAsStringAsync("api/credentials/global/report", new Dictionary<string, string>
			{
				["id"] = id.ToString(),
				["globalSettingsId"] = globalSettingsId.ToString()
			}, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateReportCredentialsAsync(Guid id, Guid globalSettingsId, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			ReportCredentialsModel data = new ReportCredentialsModel
			{
				Id = id,
				GlobalSettingsId = globalSettingsId,
				Credentials = JsonConvert.SerializeObject(credentials)
			};
			// This is the only credential write that uses POST. The ids go in the model body since
			// the route holds neither.
			return PostDataAsync("api/credentials/global/report", data, null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> GetSourceControlCredentialsAsync(Guid id, Guid projectId, CredentialsType type, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Version-control credentials use the vcs segment. Like black-box credentials, they
			// send a type parameter on read and a typed model on write.
			return GetAsStringAsync($"api/credentials/projects/{projectId}/vcs/{id}", new Dictionary<string, string> { ["type"] = type.ToString() }, null, cancellationToken, DataType.Json, options);
		}

		public Task<bool> UpdateSourceControlCredentialsAsync(Guid id, Guid projectId, CredentialsType type, ICredentials? credentials, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			SourceControlCredentialsModel data = new SourceControlCredentialsModel
			{
				Type = type,
				Credentials = JsonConvert.SerializeObject(credentials)
			};
			return PutDataAsync($"api/credentials/projects/{projectId}/vcs/{id}", data, null, DataType.Json, null, cancellationToken, options);
		}

		/// <summary>
		/// Both IApiUrlProvider constructors only read ApiUrl and chain to the string-URL
		/// constructor. This one takes the typed logger that a dependency-injection container
		/// resolves.
		/// </summary>
		public SettingsProviderClient(ITokenProvider tokenProvider, ILogger<SettingsProviderClient> logger, AI.Enterprise.Configuration.Providers.IApiUrlProvider apiUrlProvider)
			: this(tokenProvider, logger, apiUrlProvider.ApiUrl)
		{
		}

		public SettingsProviderClient(ITokenProvider tokenProvider, ILogger logger, AI.Enterprise.Configuration.Providers.IApiUrlProvider apiUrlProvider)
			: this(tokenProvider, logger, apiUrlProvider.ApiUrl)
		{
		}

		public SettingsProviderClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
			: base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
		{
			InitializeHttpClient(AuthProvider);
		}

		public Task<SettingsScopeModel?> GetSettingsAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return GetDataAsync<SettingsScopeModel>("api/settings", null, DataType.Json, null, cancellationToken, options);
		}

		public Task<string?> CheckHealthAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// The health route sits outside the api prefix, and the body is returned unparsed.
			return GetAsStringAsync("health/settingsProvider", null, null, cancellationToken, DataType.Json, options);
		}

		public Task<LogSettingsModel?> GetLogSettingsAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			return GetDataAsync<LogSettingsModel>("api/settings/logs", null, DataType.Json, null, cancellationToken, options);
		}

		public async Task<bool> CreateOrUpdateProviderAsync(Guid providerId, AuthProviderSettingsBaseModel? provider, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// A null provider returns false without sending any request.
			if (provider == null)
			{
				return false;
			}
			// Sent as a form field named Provider that holds JSON. SerializeObject on an object
			// uses its runtime type, so properties of derived provider settings are included.
			return await PutDataAsync($"api/settings/auth/providers/{providerId}", new Dictionary<string, string>
			{
				{ "Provider", JsonConvert.SerializeObject(provider) }
			}, null, DataType.Form, null, cancellationToken, options);
		}

		public Task<ScanSchedulerSettingsModel?> GetScanSchedulerSettingsAsync(CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Read counterpart of UpdateScanSchedulerSettingsAsync, on the same route.
			return GetDataAsync<ScanSchedulerSettingsModel>("api/settings/scanScheduler", null, DataType.Json, null, cancellationToken, options);
		}

		public Task UpdateScanSchedulerSettingsAsync(ScanSchedulerSettingsModel settings, CancellationToken cancellationToken = default(CancellationToken), InvokeOptions options = InvokeOptions.None)
		{
			// Returned as a plain Task, so the result of the PUT is not exposed to callers.
			return PutDataAsync("api/settings/scanScheduler", settings, null, DataType.Json, null, cancellationToken, options);
		}
	}
}
