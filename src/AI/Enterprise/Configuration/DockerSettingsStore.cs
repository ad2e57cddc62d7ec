/*
 * Reads the Docker settings object from Consul. GetSettingsAsync opens a new client from the
 * configured URI and token, fetches the key the base class builds for ScopeType.DockerSettings and
 * turns the stored UTF-8 JSON into DockerSettings. GetSettings blocks on the same call.
 */
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Configuration.Helpers;
using AI.Enterprise.Configuration.Interfaces;
using AI.Enterprise.Contracts.ServicesSettings;
using Consul;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Threading.Tasks;

namespace AI.Enterprise.Configuration
{
    public sealed class DockerSettingsStore : BaseConsulSettingsStore, IDockerSettingsStore
    {
        /// <summary>
        /// Own copies of the constructor arguments, because the base class keeps its fields
        /// private.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly ILogger<DockerSettingsStore> _logger;

        public DockerSettingsStore(IConfiguration configuration,
                ILogger<DockerSettingsStore> logger)
                : base(configuration, logger)
        {
            _configuration = configuration;
            _logger = logger;
        }

        public async Task<DockerSettings> GetSettingsAsync()
        {
            _logger.LogTrace("Get docker settings from Consul started");
            var consulClientHelper = new ConsulClientHelper(_configuration.GetConsulUri(), _configuration.GetConsulToken());
            using (var _consulClient = consulClientHelper.GetConsulClient())
            {
                var queryResult = await _consulClient.KV.Get(GetSettingsKey(ScopeType.DockerSettings));
                // A null value throws, so callers never get an empty settings object.
                if (queryResult.Response.Value == null)
                {
                    throw new System.Exception("Get docker settings error.");
                }
                // JSON property names map onto DockerSettings properties by Newtonsoft's rules,
                // and properties with no match are ignored.
                var settings = JObject.Parse(Encoding.UTF8.GetString(queryResult.Response.Value));

                return settings.ToObject<DockerSettings>();
            }
        }

        public DockerSettings GetSettings() => GetSettingsAsync().GetAwaiter().GetResult();
    }
}
