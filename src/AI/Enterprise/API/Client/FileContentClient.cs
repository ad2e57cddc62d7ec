/*
 * Turns calls into relative request URLs under two server route groups and hands each one to the
 * base HTTP helpers, passing the cancellation token and failure options through unchanged. The
 * constructor builds a JWT-based authorization provider and initializes the HTTP client with it,
 * which has to happen before any request. File content comes back as a stream. Each source control
 * call sends the settings object in a POST body, and several of them add an "isNew" header only
 * when their flag is set.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Contracts;
using AI.Enterprise.Contracts;
using AI.Enterprise.IssueTracker;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.Extensions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client
{
    public sealed class FileContentClient : BaseApiHttpClient, IFileContentClient
    {
        /// <summary>
        /// Route prefix for file reads; the project id and the relative file path are appended
        /// after it.
        /// </summary>
        private const string FileContent = "api/filecontent";

        /// <summary>
        /// The constants below are appended as the last URL segment after the project id, except
        /// SupportedCredentials, which follows the prefix directly.
        /// </summary>
        private const string SourceControl = "api/sourceControl";
        private const string CheckoutRepo = "oldcheckout";
        private const string UpdateRepo = "update";
        private const string GetBranches = "branches";
        private const string CurrentCommitId = "currentCommit";
        private const string SupportedCredentials = "supportedCredentials";
        private const string SourceControlProjects = "projects";
        private const string SourceControlProjectCollections = "projectCollections";
        private const string SourceControlCheckConnection = "checkConnection";
        private const string SourceControlCheckSettingsIsValid = "settingsIsValid";

        public FileContentClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
        {
            // AuthProvider is the provider that the base constructor received, so this call must
            // stay after base construction and before any request is sent.
            InitializeHttpClient(AuthProvider);
        }

        public Task<Stream> GetFileContentAsync(Guid projectId, string file,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            var filePath = file.AsPath();
            // Rooted paths are rejected so the request path is always relative to the project's
            // files.
            if (filePath.IsRooted())
            {
                throw new ArgumentException("invalid file path", file);
            }

            // For example, file "src/a.cs" in project P becomes the request
            // "api/filecontent/P/src/a.cs".
            string completeFilePath = filePath.CutFirstTrailingSlash().EscapeUriString();
            return GetAsStreamAsync(
                $"{FileContent}/{projectId}/{completeFilePath}", cancellationToken: cancellationToken, options: options);
        }

        public Task<bool> CheckoutRepositoryAsync(Guid projectId, bool cleanCheckoutDir,
            SourceControlSettings repoSettings, bool isNew,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // When isNew is false the headers stay null and no header is added; when it is true,
            // bool.ToString sends the value "True".
            Dictionary<string, string> headers = null;
            if (isNew)
            {
                headers = new Dictionary<string, string>(){
                    { "isNew", true.ToString()},
                };
            }
            // The bool is interpolated into the query, giving for example
            // "api/sourceControl/P/oldcheckout?cleanCheckoutDir=False".
            return PostDataAsync<SourceControlSettings, bool>($"{SourceControl}/{projectId}/{CheckoutRepo}?cleanCheckoutDir={cleanCheckoutDir}",
                repoSettings, headers, DataType.None, cancellationToken: cancellationToken, options: options);
        }
        public Task<bool> UpdateRepositoryAsync(Guid projectId, SourceControlSettings repoSettings, bool isNew,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            Dictionary<string, string> headers = null;
            if (isNew)
            {
                headers = new Dictionary<string, string>(){
                    { "isNew", true.ToString()},
                };
            }
            // Same header rule as checkout, but without a query string; the server receives only
            // the settings and the optional header.
            return PostDataAsync<SourceControlSettings, bool>($"{SourceControl}/{projectId}/{UpdateRepo}",
                repoSettings, headers, DataType.None, cancellationToken: cancellationToken, options: options);
        }
        public Task<IReadOnlyCollection<string>> GetBranchesAsync(Guid projectId, SourceControlSettings repoSettings, bool isNew,
           CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            Dictionary<string, string> headers = null;
            if (isNew)
            {
                headers = new Dictionary<string, string>(){
                    { "isNew", true.ToString()},
                };
            }
            // A POST is used even though this only reads data, because the settings must travel in
            // the request body.
            return PostDataAsync<SourceControlSettings, IReadOnlyCollection<string>>($"{SourceControl}/{projectId}/{GetBranches}",
                repoSettings, headers, DataType.None, cancellationToken: cancellationToken, options: options);
        }

        public Task<string> GetCurrentCommitIdAsync(Guid projectId, SourceControlSettings repoSettings,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // No isNew header is ever sent here, whatever the caller's context.
            return PostDataAsync<SourceControlSettings, string>($"{SourceControl}/{projectId}/{CurrentCommitId}",
                repoSettings, cancellationToken: cancellationToken, options: options);
        }

        public Task<IReadOnlyCollection<SourceControlCredentalsType>> GetSourceControlSupportedCredentialsAsync(SourceControlSettings settings,
           CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // There is no project id in this route, so the answer depends only on the settings
            // supplied.
            return PostDataAsync<SourceControlSettings, IReadOnlyCollection<SourceControlCredentalsType>>($"{SourceControl}/{SupportedCredentials}",
                settings, cancellationToken: cancellationToken, options: options);
        }

        public Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(Guid projectId,
            SourceControlSettings repoSettings, bool isNew,
           CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            Dictionary<string, string> headers = null;
            if (isNew)
            {
                headers = new Dictionary<string, string>(){
                    { "isNew", true.ToString()},
                };
            }
            // Unlike the other isNew methods, no DataType argument is passed here, so the base
            // class default applies.
            return PostDataAsync<SourceControlSettings, IReadOnlyCollection<string>>($"{SourceControl}/{projectId}/{SourceControlProjects}",
                repoSettings, headers, cancellationToken: cancellationToken, options: options);
        }

        public Task<bool> CheckSourceControlSettingsIsValidAsync(Guid projectId, SourceControlSettings repoSettings,
           CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Returns the server's bool verdict on the settings; with ThrowOnFailure, a failed
            // request raises instead of yielding false.
            return PostDataAsync<SourceControlSettings, bool>($"{SourceControl}/{projectId}/{SourceControlCheckSettingsIsValid}",
                repoSettings, cancellationToken: cancellationToken, options: options);
        }

        public Task<bool> CheckSourceControlConnectionAsync(Guid projectId, SourceControlSettings repoSettings,
           CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Posts to the checkConnection route, unlike the settingsIsValid route above, even
            // though both send the same settings.
            return PostDataAsync<SourceControlSettings, bool>($"{SourceControl}/{projectId}/{SourceControlCheckConnection}",
                repoSettings, cancellationToken: cancellationToken, options: options);
        }
    }
}
