/*
 * Maps credential and settings operations onto REST routes of a settings service. Project-scoped
 * credentials live under api/credentials/projects/{projectId}, and global ones under
 * api/credentials/global. Credential reads return the response body as a string with DataType.Raw
 * rather than a deserialized object. Credential writes serialize ICredentials to JSON first. They
 * then send that string as the body or put it in a model next to a CredentialsType or ids.
 * Settings reads are typed through GetDataAsync. Apart from what the base class holds, no state is
 * kept between calls.
 */
using AI.CredentialsContracts;
using AI.CredentialsContracts.Models;
using AI.Enterprise.API.Client.Compression;
using AI.Enterprise.API.Client.Settings;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Enterprise.Security.Model;
using AI.Mailing.Repository.Contracts.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utilities.Common;

namespace AI.Enterprise.API.Client
{
	public sealed class SettingsProviderClient : BaseApiHttpClient, ICredentialsClient, IMailCredentialsClient, ISourceControlCredentialsClient, IBlackBoxCredentialsClient, IProxyCredentialsClient, IIssueTrackerCredentialsClient, IProjectCredentialsClient, ISettingsClient
	{
		public Task<string> ReadAccessTokensSaltAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Both salt methods use the same route; reading is a GET and writing is a PUT of the
			// plain string.
			return GetAsStringAsync("api/credentials/global/accessTokenSalt", null, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> PutAccessTokensSaltAsync(string salt, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return PutDataAsync("api/credentials/global/accessTokenSalt", salt, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> ReadUserPasswordAsync(Guid userId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// Read and write of a user password share this per-user route, so any change to the
			// route must be made in both places.
			var relativeApiUrl = $"api/credentials/global/passwords/{userId}";
			return GetAsStringAsync(relativeApiUrl, null, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> PutUserPasswordAsync(Guid userId, string password, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/global/passwords/{userId}";
			return PutDataAsync(relativeApiUrl, password, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetBlackBoxCredentialsAsync(Guid id, Guid projectId, CredentialsType type,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{projectId}/bb/{id}";
			// Enum ToString yields the member's name, or its number when the value isn't a defined
			// member, so the server receives that text as type.
			var queryPath = new Dictionary<string, string> { { "type", type.ToString() } };
			return GetAsStringAsync(relativeApiUrl, queryPath, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateBlackBoxCredentialsAsync(Guid id, Guid projectId, CredentialsType type,
			ICredentials credentials, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{projectId}/bb/{id}";
			// The credentials are turned into a JSON string before being placed in the model, so
			// the server gets JSON nested as a string field beside the type.
			var model = new BlackBoxCredentialsModel { Type = type, Credentials = JsonConvert.SerializeObject(credentials) };
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetBlackBoxProxyCredentialsAsync(Guid id, Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{projectId}/bbproxy/{id}";
			return GetAsStringAsync(relativeApiUrl, null, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateBlackBoxProxyCredentialsAsync(Guid id, Guid projectId, ICredentials credentials, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var  relativeApiUrl  =$"api/credentials/projects/{projectId}/bbproxy/{id}" ;
			// Unlike the black-box update, no model or type is sent: the body is the serialized
			// JSON string alone.
			var model = JsonConvert.SerializeObject(credentials);
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetIssueTrackerCredentialsAsync(Guid id, CredentialsType type,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/global/tracker/{id}";
			// Issue-tracker credentials are global, so only the id and type select them; no
			// project id appears in the route.
			var queryPath = new Dictionary<string, string> { { "type", type.ToString() } };
			return GetAsStringAsync(relativeApiUrl, queryPath, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateIssueTrackerCredentialsAsync(Guid id, CredentialsType type, ICredentials credentials,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl  =$"api/credentials/global/tracker/{id}";
			var model = new IssueTrackerCredentialsModel { Type = type, Credentials = JsonConvert.SerializeObject(credentials) };
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetMailCredentialsAsync(Guid id, Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The route needs both ids, while DeleteMailCredentialsAsync removes by mail profile
			// id alone on a route without a project.
			var relativeApiUrl =$"api/credentials/projects/{projectId}/mail/{id}" ;
			return GetAsStringAsync(relativeApiUrl, null, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateMailCredentialsAsync(Guid id, Guid projectId, ICredentials credentials, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{projectId}/mail/{id}";
			var model = JsonConvert.SerializeObject(credentials);
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> DeleteProjectCredentialsAsync(Guid projectId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
            var relativeApiUrl = $"api/credentials/projects/{ projectId }";
            // Removes all credentials under the project route in one request rather than one kind
            // at a time.
            return DeleteAsync(relativeApiUrl, null, null, cancellationToken, options);
		}

		public Task<bool> DeleteMailCredentialsAsync(Guid mailProfileId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/mail/{mailProfileId}";
			return DeleteAsync(relativeApiUrl, null, null, cancellationToken, options);
		}

		public Task<string> GetProxyCredentialsAsync(Guid id, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/global/proxy/{id}";
			return GetAsStringAsync(relativeApiUrl, null, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateProxyCredentialsAsync(Guid id, ICredentials credentials,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl =$"api/credentials/global/proxy/{id}" ;
			var model = JsonConvert.SerializeObject(credentials);
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

        public Task<string> GetReportCredentialsAsync( Guid id, Guid globalSettingsId, 
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None )
        {
            // Both Guids use the default ToString format, with 32 hex digits in hyphenated groups.
            // The credentials are chosen by query values rather than by route segments.
            Dictionary<string, string> queryPath = new()
            {
                [ "id" ] = id.ToString(), [ "globalSettingsId" ] = globalSettingsId.ToString()
            };

            return GetAsStringAsync( "api/credentials/global/report", queryPath, null, cancellationToken,
                DataType.Raw, options );
        }

        public Task<bool> UpdateReportCredentialsAsync( Guid id, Guid globalSettingsId, ICredentials credentials,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None )
        {
            ReportCredentialsModel model = new()
            {
                Id = id, 
                GlobalSettingsId = globalSettingsId,
                Credentials = JsonConvert.SerializeObject( credentials )
            };

            // This write is a POST to the same path the read uses, while the other credential
            // writes here use PUT.
            return PostDataAsync( "api/credentials/global/report", model, cancellationToken: cancellationToken, options: options );
        }


        public Task<string> GetSourceControlCredentialsAsync(Guid id, Guid projectId, CredentialsType type,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{ projectId }/vcs/{ id }";
			// Source-control credentials follow the same pattern as black-box credentials: project
			// route, type in the query, and a model pairing type with JSON on write.
			var queryPath = new Dictionary<string, string> { { "type", type.ToString() } };
			return GetAsStringAsync(relativeApiUrl, queryPath, null, cancellationToken, DataType.Raw, options);
		}

		public Task<bool> UpdateSourceControlCredentialsAsync(Guid id, Guid projectId, CredentialsType type,
			ICredentials credentials, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var relativeApiUrl = $"api/credentials/projects/{projectId}/vcs/{id}";
			var model = new SourceControlCredentialsModel { Type = type, Credentials = JsonConvert.SerializeObject(credentials) };
			return PutDataAsync(relativeApiUrl, model, cancellationToken: cancellationToken, options: options);
		}

		public Task<SettingsScope> GetSettingsAsync(CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			return GetDataAsync<SettingsScope>("api/Settings",cancellationToken: cancellationToken, options: options);
		}

		public Task<string> CheckHealthAsync(CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The health route sits outside the api prefix used by the other calls.
			return GetAsStringAsync("health/settingsProvider", cancellationToken: cancellationToken, options: options);
		}

        public Task<LogSettings> GetLogSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return GetDataAsync<LogSettings>("api/Settings/logs", cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// A null provider returns false without sending any request.
        /// </summary>
        public async Task<bool> CreateOrUpdateProviderAsync(Guid providerId, AuthProviderBaseModel provider, 
             CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None )
        {
            if ( provider == null )
            {
                return false;
            }

            // The whole provider is serialized into a single Provider field. The body is sent with
            // DataType.Form, so the provider's JSON travels as that field's value rather than as a
            // JSON body.
            Dictionary<string, string> body = new()
            {
                [ "Provider" ] = JsonConvert.SerializeObject( provider )
            };
            
            string relativeApiUrl = $"api/settings/auth/providers/{providerId}";
            return await PutDataAsync( relativeApiUrl, body,
                dataType: DataType.Form, 
                cancellationToken: cancellationToken,
                options: options );
        }

        public Task<ScanSchedulerSettings> GetScanSchedulerSettingsAsync( CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None )
        {
            return GetDataAsync<ScanSchedulerSettings>( "api/settings/scanScheduler",
                cancellationToken: cancellationToken, options: options );
        }

        public Task UpdateScanSchedulerSettingsAsync( ScanSchedulerSettings settings, CancellationToken cancellationToken = default, 
            InvokeOptions options = InvokeOptions.None )
        {
            // Settings are sent as given, with no serialization here. The method exposes only a
            // plain Task to callers.
            return PutDataAsync( "api/settings/scanScheduler", settings, 
                cancellationToken: cancellationToken, options: options);
        }
    }
}
