using System;
using System.Threading.Tasks;
using AI.Enterprise.API.Client;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.FilesStore;
using AI.Enterprise.API.Client.ScanScheduler;
using AI.Enterprise.Notifications.Client;
using AI.Enterprise.Security.Jwt;
using AI.ScanAgent.Common.Options;
using Microsoft.Extensions.Logging;
using Utilities.Common.Compression;

namespace AI.ScanAgent
{
    /// <summary>
    /// The agent's side of the Enterprise server: the token provider that signs in with the access
    /// token (-t) at the server URL (-u), the REST clients of the areas the agent works with and the
    /// notifications client. A URL that is not http(s) throws InvalidServerUriException and an empty
    /// token InvalidAccessTokenException here; a refused token is refused at the first request.
    /// </summary>
    public sealed class ServerConnection : IAsyncDisposable
    {
        private readonly ILogger _logger;

        public ServerConnection(ServerConnectSettings settings, ILogger logger)
        {
            _logger = logger;
            TokenProvider = new TokenProviderByAccessToken(new TokenReader(), logger, settings.ApiUrl, settings.AccessToken);
            Projects = new ProjectsApiClient(TokenProvider, logger, settings.ApiUrl);
            Branches = new BranchesClient(TokenProvider, logger, settings.ApiUrl);
            Store = new StoreClient(TokenProvider, new DotNetCompressor(), logger, settings.ApiUrl);
            Scheduler = new ScanSchedulerApiClient(TokenProvider, logger, settings.ApiUrl);
            Notifications = new NotificationsClient(TokenProvider, logger, settings.AgentName, new ConnectionParams(settings.ApiUrl), exception =>
            {
                logger.LogWarning("Notifications: {}", exception.Message);
                return Task.CompletedTask;
            });
            ServerHost = new Uri(settings.ApiUrl).Host;
        }

        public string ServerHost { get; }

        public TokenProviderByAccessToken TokenProvider { get; }

        public ProjectsApiClient Projects { get; }

        public BranchesClient Branches { get; }

        public StoreClient Store { get; }

        public ScanSchedulerApiClient Scheduler { get; }

        public NotificationsClient Notifications { get; }

        /// <summary>
        /// Signs out when signed in (which also disconnects the notifications) and releases the
        /// clients; a failure here is only logged.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            try
            {
                if (!string.IsNullOrEmpty(TokenProvider.CurrentToken))
                {
                    await TokenProvider.DisposeAsync();
                }
                await Notifications.DisposeAsync();
            }
            catch (Exception exception)
            {
                _logger.LogDebug(exception, "Sign-out failed");
            }
            Projects.Dispose();
            Branches.Dispose();
            Store.Dispose();
            Scheduler.Dispose();
        }
    }
}
