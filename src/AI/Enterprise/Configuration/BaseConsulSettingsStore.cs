/*
 * Base for stores that keep settings in Consul's key-value store. Derived classes build keys with
 * GetSettingsKey, turn values into bytes with ConvertToBytes and push a batch of KV operations
 * through StoreToConsulAsync. StoreToConsulAsync opens a fresh Consul client from the configured
 * URI and token on every call and disposes it afterwards.
 */
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Configuration.Helpers;
using Consul;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace AI.Enterprise.Configuration
{
    public class BaseConsulSettingsStore
    {
        private readonly IConfiguration _configuration;
        private readonly ILogger<BaseConsulSettingsStore> _logger;

        protected BaseConsulSettingsStore(IConfiguration configuration, ILogger<BaseConsulSettingsStore> logger)
        {
            _configuration = configuration;
            _logger = logger;
        }

        public virtual async Task StoreToConsulAsync(List<KVTxnOp> actions)
        {
            _logger.LogDebug("Update settings to Consul started");
            var consulClientHelper = new ConsulClientHelper(_configuration.GetConsulUri(), _configuration.GetConsulToken());
            using (var _consulClient = consulClientHelper.GetConsulClient())
            {
                var result = await _consulClient.KV.Txn(actions);
                // The batch runs as one Consul transaction, so either every operation applies or
                // none does; on failure each error's What text is joined with commas into the
                // thrown message.
                if (!result.Response.Success)
                {
                    var errors = string.Join(",", result.Response.Errors.Select(x => x.What));
                    throw new Exception($"Update settings error. Errors: {errors}");
                }
            }
            _logger.LogDebug("Update settings to Consul finished");
        }

        protected byte[] ConvertToBytes(object obj)
        {
            string json = JsonConvert.SerializeObject(obj, Formatting.Indented);
            return Encoding.UTF8.GetBytes(json);
        }

        protected string GetSettingsKey(ScopeType scope)
        {
            // The enum name forms the key, e.g. ScopeType.DockerSettings yields
            // services/DockerSettings.
            return $"services/{scope}";
        }

        protected bool TestConnection()
        {
            // Blocks the calling thread until the asynchronous connection test finishes.
            return ConsulClientHelper.TestConnectionAsync(_configuration).GetAwaiter().GetResult();
        }
    }
}
