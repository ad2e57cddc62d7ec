/*
 * Builds a service provider for console tools. It reads configuration from appsettings.json and
 * environment variables and extends it with Consul. It then registers that configuration as a
 * singleton IConfigurationRoot with NLog logging, after the caller's own registrations.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Configuration.Providers;

namespace AI.Enterprise.Configuration.ConsoleTools
{
    public static class BaseDiHelper
    {
        public static IServiceProvider BuildDi(Action<ServiceCollection> configureServices)
        {
            IConfigurationRoot configuration = BuildConfiguration();
            ServiceCollection serviceCollection = new ServiceCollection();

            // A null configureServices is allowed; the caller's registrations go in before
            // configuration and logging are added.
            configureServices?.Invoke(serviceCollection);

            return serviceCollection
                .AddSingleton(configuration)
                .AddLogging(loggingBuilder =>
                {
                    // ClearProviders removes the default logging providers, so NLog is the only
                    // one.
                    loggingBuilder.ClearProviders();
                    loggingBuilder.AddNLog();
                })
                .BuildServiceProvider();
        }

        private static IConfigurationRoot BuildConfiguration()
        {
            var builder = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddEnvironmentVariables();

            // A first build is needed because the Consul source is set up from a configurator read
            // from the sources added so far.
            var intermediateConfiguration = builder.Build();

            builder.AddConsulConfiguration(intermediateConfiguration.GetConfigurator());
            // Environment variables are added again after Consul so their values override
            // Consul's, since later sources win.
            builder.AddEnvironmentVariables();

            return builder.Build();
        }
    }
}
