// Stand-in for Winton.Extensions.Configuration.Consul (not served by NuGet): which Consul folder
// is read, how the client connects, and what happens on a failed load.
using System;
using System.Net.Http;
using Consul;
using Microsoft.Extensions.Configuration;

namespace Winton.Extensions.Configuration.Consul
{
    public class ConsulConfigurationSource : IConfigurationSource
    {
        public ConsulConfigurationSource(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public Action<ConsulClientConfiguration> ConsulConfigurationOptions { get; set; }

        public Action<HttpClientHandler> ConsulHttpClientHandlerOptions { get; set; }

        /// <summary>
        /// When false, a folder with no keys fails the load.
        /// </summary>
        public bool Optional { get; set; }

        /// <summary>
        /// When true, a blocking query watches the folder and the keys are read again on a change.
        /// </summary>
        public bool ReloadOnChange { get; set; }

        /// <summary>
        /// Sees a failed load; setting Ignore keeps the configuration going without these keys.
        /// </summary>
        public Action<ConsulLoadExceptionContext> OnLoadException { get; set; }

        public JsonConfigurationParser Parser { get; set; } = new JsonConfigurationParser();

        public IConfigurationProvider Build(IConfigurationBuilder builder) => new ConsulConfigurationProvider(this);
    }
}
