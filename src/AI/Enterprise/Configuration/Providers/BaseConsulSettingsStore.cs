/*
 * Base for stores that write settings to the Consul key-value store. Derived classes build
 * transaction operations, turn values into bytes with ConvertToBytes and keys with GetSettingsKey,
 * then submit them together through StoreToConsulAsync. Configurator supplies the connection that
 * both the transaction and TestConnection use.
 */
using System.Text;
using Consul;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using AI.Enterprise.Configuration.Helpers;

namespace AI.Enterprise.Configuration.Providers;

public abstract class BaseConsulSettingsStore
{
    protected BaseConsulSettingsStore(IConfigurator configurator, ILogger logger)
    {
        Configurator = configurator;
        Logger = logger;
    }

    protected IConfigurator Configurator { get; }

    protected ILogger Logger { get; }

    /// <summary>
    /// Sends every operation in one Consul KV transaction through a client that is disposed
    /// afterwards. On failure the errors' What texts are joined with commas into the thrown
    /// exception's message, and the "finished" log line is skipped.
    /// </summary>
    protected async Task StoreToConsulAsync(List<KVTxnOp> actions)
    {
        Logger.LogDebug("Update settings to Consul started");
        using (var client = ConsulClientHelper.GetConsulClient(Configurator))
        {
            var response = await client.KV.Txn(actions, default);

            if (!response.Response.Success)
            {
                var errors = string.Join(",", response.Response.Errors.Select(x => x.What));
                throw new Exception("Update settings error. Errors: " + errors);
            }
        }
        Logger.LogDebug("Update settings to Consul finished");
    }

    /// <summary>
    /// Values are stored as indented JSON encoded in UTF-8.
    /// </summary>
    protected static byte[] ConvertToBytes(object obj)
    {
        var serialize = JsonConvert.SerializeObject(obj, Formatting.Indented);
        return Encoding.UTF8.GetBytes(serialize);
    }

    protected static string GetSettingsKey(ScopeType scope) => $"services/{scope}";

    /// <summary>
    /// Blocks the calling thread until the asynchronous connection check completes.
    /// </summary>
    protected bool TestConnection() => ConsulClientHelper.TestConnectionAsync(Configurator).GetAwaiter().GetResult();
}
