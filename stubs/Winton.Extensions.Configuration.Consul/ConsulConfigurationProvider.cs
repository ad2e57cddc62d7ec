// Stand-in for Winton.Extensions.Configuration.Consul (not served by NuGet): the keys under the
// source's folder become configuration sections named by the rest of their path, so the JSON
// value of "services/backend/Kestrel" is read as "backend:Kestrel:...".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Consul;
using Microsoft.Extensions.Configuration;

namespace Winton.Extensions.Configuration.Consul
{
    public class ConsulConfigurationProvider : ConfigurationProvider, IDisposable
    {
        private readonly ConsulConfigurationSource _source;
        private readonly CancellationTokenSource _watching = new();
        private ulong _index;
        private Task _watch;

        public ConsulConfigurationProvider(ConsulConfigurationSource source)
        {
            _source = source;
        }

        public override void Load()
        {
            try
            {
                using var client = NewClient();
                Read(client.KV.List(_source.Key).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                var context = new ConsulLoadExceptionContext(e);
                _source.OnLoadException?.Invoke(context);
                if (!context.Ignore)
                {
                    throw;
                }
            }
            if (_source.ReloadOnChange && _watch == null)
            {
                _watch = Task.Run(WatchAsync);
            }
        }

        public void Dispose() => _watching.Cancel();

        private ConsulClient NewClient() => new(_source.ConsulConfigurationOptions, _source.ConsulHttpClientHandlerOptions);

        private void Read(QueryResult<KVPair[]> result)
        {
            if (result.StatusCode == HttpStatusCode.NotFound && !_source.Optional)
            {
                throw new InvalidOperationException($"Consul holds no keys under '{_source.Key}'.");
            }
            _index = result.LastIndex;
            var data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in result.Response ?? Array.Empty<KVPair>())
            {
                if (pair.Value == null || pair.Value.Length == 0 || (pair.Key != _source.Key && !pair.Key.StartsWith(_source.Key + "/")))
                {
                    continue;
                }
                string section = pair.Key.Substring(_source.Key.Length).Trim('/').Replace('/', ':');
                foreach (var (key, value) in _source.Parser.Parse(new MemoryStream(pair.Value)))
                {
                    data[section.Length == 0 ? key : section + ":" + key] = value;
                }
            }
            Data = data;
        }

        private async Task WatchAsync()
        {
            using var client = NewClient();
            while (!_watching.IsCancellationRequested)
            {
                try
                {
                    // The 55 s query wait and the 5 s retry delay are fixed in this stub, whereas
                    // the library takes the poll wait time and the reaction to a failed watch from
                    // options on its source.
                    var result = await client.KV.List(_source.Key, _index, TimeSpan.FromSeconds(55), _watching.Token);
                    if (result.LastIndex != _index)
                    {
                        Read(result);
                        OnReload();
                    }
                }
                catch (Exception) when (!_watching.IsCancellationRequested)
                {
                    await Task.Delay(TimeSpan.FromSeconds(5), _watching.Token).ContinueWith(_ => { });
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
    }
}
