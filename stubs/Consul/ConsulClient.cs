// Stand-in for the Consul client library (not served by NuGet): a client of Consul's HTTP API at
// the configured address, sending the configured token. It carries only the key-value endpoint.
using System;
using System.Net.Http;

namespace Consul
{
    public class ConsulClient : IDisposable
    {
        private readonly HttpClient _http;

        public ConsulClient(Action<ConsulClientConfiguration> configure, Action<HttpClientHandler> configureHandler = null)
        {
            var configuration = new ConsulClientConfiguration();
            configure?.Invoke(configuration);
            var handler = new HttpClientHandler();
            configureHandler?.Invoke(handler);
            _http = new HttpClient(handler) { BaseAddress = configuration.Address };
            if (!string.IsNullOrEmpty(configuration.Token))
            {
                _http.DefaultRequestHeaders.Add("X-Consul-Token", configuration.Token);
            }
            KV = new KV(_http);
        }

        public KV KV { get; }

        public void Dispose() => _http.Dispose();
    }
}
