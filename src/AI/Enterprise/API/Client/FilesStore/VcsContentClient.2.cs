/*
 * Typed HTTP client for a project's source-control operations: checking out or updating a
 * repository from settings, and listing branches or source-control projects. Each method builds a
 * route "api/sourceControl/{projectId}/{action}" from the constants. It then posts through the
 * inherited PostDataAsync, which parses the reply into a bool or a string collection. The
 * constructor wires the JWT-authorized HTTP client before any call can be made.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.ProjectWizard;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.FilesStore;

public sealed class VcsContentClient : BaseApiHttpClient, IVcsContentClient
{
        private const string SourceControl = "api/sourceControl";
        private const string CheckoutRepo = "checkout";
        private const string UpdateRepo = "update";
        private const string GetBranches = "branches";
        private const string SourceControlProjects = "projects";

        /// <summary>
        /// Reads ApiUrl once and delegates to the string-URL constructor.
        /// </summary>
        public VcsContentClient(ITokenProvider tokenProvider, ILogger<VcsContentClient> logger, IApiUrlProvider apiUrlProvider) 
            : this(tokenProvider, (ILogger) logger, apiUrlProvider.ApiUrl) { }

        public VcsContentClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger, settings: new HttpClientSettings())
        {
            // Runs after the base constructor, so AuthProvider, the JWT provider built there,
            // already exists.
            InitializeHttpClient(AuthProvider);
        }

        public Task<bool> CheckoutRepositoryAsync(
            Guid projectId,
            SourceControlSettingsModel repoSettings,
            bool isNew,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // Stays null unless isNew is true, so only a new checkout sends the extra pair
            // isNew=True.
            IDictionary<string, string>? additionalData = null;

            if (isNew)
            {
                additionalData = new Dictionary<string, string> { ["isNew"] = $"{true}" };
            }

            return PostDataAsync<SourceControlSettingsModel, bool>(
                $"{SourceControl}/{projectId}/{CheckoutRepo}",
                repoSettings,
                additionalData,
                cancellationToken: cancellationToken,
                options: options);
        }

        public Task<bool> UpdateRepositoryAsync(Guid projectId,
            SourceControlSettingsModel repoSettings,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // Same route shape as checkout, but no additional data is ever sent.
            return PostDataAsync<SourceControlSettingsModel, bool>($"{SourceControl}/{projectId}/{UpdateRepo}",
                repoSettings,
                cancellationToken: cancellationToken,
                options: options);
        }

        public Task<IReadOnlyCollection<string>> GetBranchesAsync(Guid projectId, string project, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // No body value is passed; the object type argument only fills the request-type slot.
            // The project name is appended as a query value, e.g. "?project=core".
            return PostDataAsync<object, IReadOnlyCollection<string>>(
                $"{SourceControl}/{projectId}/{GetBranches}?project={project}",
                cancellationToken: cancellationToken,
                options: options);
        }

        public Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Same bodiless POST as the branches call, without a query string.
            return PostDataAsync<object, IReadOnlyCollection<string>>(
                $"{SourceControl}/{projectId}/{SourceControlProjects}",
                cancellationToken: cancellationToken,
                options: options);
        }
    }
