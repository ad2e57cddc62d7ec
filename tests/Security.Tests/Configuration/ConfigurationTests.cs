/*
 * Builds configurations through the library's extension methods and checks three things: the order
 * in which sources override each other, how the settings cache writes service sections and reads
 * them back, and which scopes each service type has. The first test writes JSON files into a
 * temporary folder and sets process-wide environment variables, so its finally block clears the
 * variables and deletes the folder. The second test writes the cache file beside the test
 * binaries, so it deletes the file before and after.
 */
using System.Net;
using System.Net.Sockets;
using AI.Enterprise.Configuration;
using AI.Enterprise.Configuration.Cache;
using AI.Enterprise.Configuration.ConfigurationContracts;
using AI.Enterprise.Configuration.Containers;
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Configuration.Providers;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Security.Tests.Configuration;

public class ConfigurationTests
{
    [Fact]
    public void LaterSourcesWinAndConsulIsSkippedWithoutAnAddress()
    {
        // The temporary folder becomes the base path, so the relative JSON file names below
        // resolve inside it.
        var dir = Directory.CreateTempSubdirectory();
        // Key A is set only here. B, C and D are each overwritten by a different set of later
        // sources, which lets one lookup per key reveal the source order.
        File.WriteAllText(Path.Combine(dir.FullName, "appsettings.json"), """{"Order": {"A": "json", "B": "json", "C": "json", "D": "json"}}""");
        File.WriteAllText(Path.Combine(dir.FullName, "appsettings.Cache.json"), """{"Order": {"C": "cache", "D": "cache"}}""");
        File.WriteAllText(Path.Combine(dir.FullName, "extra.json"), """{"Order": {"D": "extra"}}""");
        // A double underscore in an environment variable name maps to the colon separator, so this
        // sets Order:B. It must be set before Build reads the environment.
        Environment.SetEnvironmentVariable("Order__B", "environment");
        Environment.SetEnvironmentVariable("Order__C", "environment");
        try
        {
            // Runs twice with different Consul addresses. ConsulSettings__Uri is set before
            // AddCustomJsonConfiguration runs, so the extension sees it. Passing null removes the
            // variable.
            IConfigurationRoot Build(string consulUri)
            {
                Environment.SetEnvironmentVariable("ConsulSettings__Uri", consulUri);
                var builder = new ConfigurationBuilder().SetBasePath(dir.FullName).AddCustomJsonConfiguration(new ConfigurationSettings
                {
                    UseCache = true,
                    CustomConfigs = new[] { new CustomConfigurationFile("extra.json") }
                });
                // Only a configured Consul address adds a source: four without it, five with it.
                Assert.Equal(consulUri == null ? 4 : 5, builder.Sources.Count);
                return builder.Build();
            }

            var configuration = Build(null);
            // A keeps json. B shows the environment beating appsettings.json. C shows the cache
            // file beating the environment. D shows the custom file beating the cache. Together
            // these pin the order json, environment, cache, custom.
            Assert.Equal(new[] { "json", "environment", "cache", "extra" }, new[] { "A", "B", "C", "D" }.Select(x => configuration["Order:" + x]));

            // A Consul that does not answer is reported and passed over: the other sources still count.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            // Binding to port 0 picks a free loopback port, and stopping the listener leaves
            // nothing there, so the Consul address below refuses connections.
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var withConsul = Build($"http://127.0.0.1:{port}");
            // Build must complete despite the unreachable Consul, and the last file source still
            // decides D.
            Assert.Equal("extra", withConsul["Order:D"]);
            ((IDisposable)withConsul).Dispose();
        }
        finally
        {
            // Setting the value to null deletes the variable, so later tests in the same process
            // do not see these keys.
            foreach (var name in new[] { "Order__B", "Order__C", "ConsulSettings__Uri" })
            {
                Environment.SetEnvironmentVariable(name, null);
            }
            dir.Delete(true);
        }
    }

    [Fact]
    public void CacheHoldsTheServiceSectionsAndIsReadBack()
    {
        // AddCacheConfiguration at 83 reads this same name from AppContext.BaseDirectory, so both
        // the write and the read point at this path.
        var file = Path.Combine(AppContext.BaseDirectory, ConfigurationBuilderExtensions.GetCachedSettingsFileName);
        // Mixes sections the cache is expected to keep (JwtSettings, AuthProviders, authService's
        // Kestrel URL) with Unlisted, which it should drop.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ApiName"] = "authService",
            ["JwtSettings:Issuer"] = "issuer",
            ["AuthProviders:0:Name"] = "ldap",
            ["authService:Kestrel:EndPoints:Http:Url"] = "http://127.0.0.1:5001",
            ["Unlisted:Key"] = "value",
        }).Build();
        var cache = new ConfigurationCacheService();
        // Removing any leftover file first means the File.Exists check at 80 reflects only this
        // Save call.
        File.Delete(file);
        try
        {
            // At start the cache is only written while Consul answers; none is configured here.
            cache.Save(configuration.GetConfigurator(), ConfigurationBuilderExtensions.GetCachedSettingsFileName, onStart: true);
            Assert.False(File.Exists(file));

            // Without onStart the cache is written regardless of Consul.
            cache.Save(configuration.GetConfigurator(), ConfigurationBuilderExtensions.GetCachedSettingsFileName);
            var cached = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddCacheConfiguration().Build();
            Assert.Equal("issuer", cached["JwtSettings:Issuer"]);
            Assert.Equal("ldap", cached["AuthProviders:0:Name"]);
            // GetServiceUri finds authService's Kestrel URL by ServiceType in the cached data.
            Assert.Equal("http://127.0.0.1:5001", cached.GetServiceUri(ServiceType.authService));
            // Sections outside the service list are not carried into the cache.
            Assert.Null(cached["Unlisted:Key"]);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ScopeContainerListsEachServicesSections()
    {
        // None is rejected outright, while gateway is a valid service that simply has no scopes.
        Assert.Throws<ArgumentException>(() => ScopeContainer.GetServiceScopes(ServiceType.None));
        Assert.Empty(ScopeContainer.GetServiceScopes(ServiceType.gateway));

        var backend = ScopeContainer.GetServiceScopes(ServiceType.backend);
        Assert.Contains(backend, x => x.ScopeType == ScopeType.DatabaseSettings && x.NeedRuntimeReload);
        // Backend lists five separate Kestrel scopes, not one.
        Assert.Equal(5, backend.Count(x => x.ScopeType == ScopeType.Kestrel));

        var own = ScopeContainer.GetServicesOwnScopes();
        // The own-scopes map is keyed by service. Swagger's entry is its Kestrel scope under the
        // service name, and dbTool has no entry.
        Assert.Equal("swagger/Kestrel", own[ServiceType.swagger].ScopeName);
        Assert.False(own.ContainsKey(ServiceType.dbTool));

        // GetAllScopes leaves out Kestrel even though individual services list it.
        Assert.DoesNotContain(ScopeType.Kestrel, ScopeContainer.GetAllScopes());
        Assert.Contains(ScopeType.IPAddresses, ScopeContainer.GetAllScopes());
    }
}
