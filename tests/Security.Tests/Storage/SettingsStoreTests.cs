using AI.Enterprise.Configuration.Settings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using LinqToDB;
using LinqToDB.Async;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests.Storage;

/// <summary>
/// 004's settings store on the PostgreSQL that test.sh starts with 004_AIEnterpriseConfiguration/Schema/settings.sql loaded.
/// </summary>
public class SettingsStoreTests
{
    private static SettingsDbContext NewContext() => new SettingsDbContextFactory(Environment.GetEnvironmentVariable("SECURITY_TEST_POSTGRES")
        ?? throw new InvalidOperationException("SECURITY_TEST_POSTGRES is not set: run ./test.sh, which starts PostgreSQL")).CreateContext();

    [Fact]
    public async Task EachTableIsUpdatedAndReadBack()
    {
        await using var context = NewContext();

        Assert.Equal(1, await context.UpdateAsync(DbLoggerSettingsEntity.ToDbConverter(new JObject { ["logLevel"] = "Debug" }, "syslog")));
        var syslog = await context.LoggingSettings.FirstAsync(x => x.Target == "syslog");
        Assert.Equal("Debug", syslog.FromDbConverter<JObject>()["logLevel"]);

        var proxyId = (await context.ProxySettings.FirstAsync()).Id;
        Assert.Equal(1, await context.UpdateAsync(DbProxySettingsEntity.ToDbConverter(new JObject { ["host"] = "proxy.local" }, proxyId)));
        Assert.Equal("proxy.local", (await context.ProxySettings.FirstAsync()).FromDbConverter<JObject>()["host"]);

        var sso = new SSOSettings { SessionLifetime = TimeSpan.FromHours(8), BlockUsersAfterInactiveIntervalExpires = true };
        Assert.Equal(1, await context.UpdateAsync(DbExternalAuthIntervalsEntity.ToDbConverter(sso, (await context.ExternalAuthIntervals.FirstAsync()).Id)));
        var stored = (await context.ExternalAuthIntervals.FirstAsync()).FromDbConverter<SSOSettings>();
        Assert.Equal((TimeSpan.FromHours(8), true), (stored.SessionLifetime, stored.BlockUsersAfterInactiveIntervalExpires));

        var providerId = Guid.NewGuid();
        var providers = context.GetTable<DbAuthProviderSettingsEntity>();
        await context.InsertAsync(DbAuthProviderSettingsEntity.ToDbConverter(providerId, new LdapConfigurationSettings { RootUserPassword = "first" }));
        await context.UpdateAsync(DbAuthProviderSettingsEntity.ToDbConverter(providerId, new LdapConfigurationSettings { RootUserPassword = "second" }));
        var provider = DbAuthProviderSettingsEntity.FromDbConverter<LdapConfigurationSettings>(await providers.FirstAsync(x => x.Id == providerId));
        Assert.Equal("second", provider.RootUserPassword);
        await providers.DeleteAsync(x => x.Id == providerId);
    }

    [Fact]
    public async Task AMissingRowIsNeitherFoundNorMadeByAnUpdate()
    {
        await using var context = NewContext();

        Assert.Equal(0, await context.UpdateAsync(DbLoggerSettingsEntity.ToDbConverter(new JObject(), "file")));
        Assert.Null(await context.LoggingSettings.FirstOrDefaultAsync(x => x.Target == "file"));
    }
}
