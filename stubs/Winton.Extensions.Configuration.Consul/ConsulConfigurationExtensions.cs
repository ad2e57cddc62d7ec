// Stand-in for Winton.Extensions.Configuration.Consul (not served by NuGet): adds the keys of a
// Consul key-value folder to a configuration, read through the Consul stand-in (stubs/Consul).
using System;
using Microsoft.Extensions.Configuration;

namespace Winton.Extensions.Configuration.Consul
{
    public static class ConsulConfigurationExtensions
    {
        public static IConfigurationBuilder AddConsul(this IConfigurationBuilder builder, string key, Action<ConsulConfigurationSource> options)
        {
            var source = new ConsulConfigurationSource(key);
            options?.Invoke(source);
            return builder.Add(source);
        }
    }
}
