/*
 * Runs the settings repository against a live PostgreSQL database, giving each test a throwaway
 * schema. InitializeAsync clones the three settings tables and their rows into that schema. Each
 * test reaches the schema through Factory, whose connection string sets the search path to it.
 * DisposeAsync then drops the schema with everything in it. Tests write through the repository and
 * read back through its getters or the raw tables, covering partial updates, missing rows and the
 * rollback of an aggregated update.
 */
using AI.Domain.Logging;
using AI.Enterprise.Configuration.Settings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using MessagePack;
using Messages.DataContracts.GlobalSettings;
using Xunit;
using LogLevel = AI.Enterprise.Contracts.LogLevel;

namespace Security.Tests.Storage;

/// <summary>
/// The settings store on the PostgreSQL that test.sh starts with src/AI/Enterprise/Configuration/Schema/settings.sql loaded.
/// Each test works in a schema of its own, holding the store's tables and a copy of their rows, so that it may remove rows
/// without touching the tables that other test runs share.
/// </summary>
public class SettingsStoreTests : IAsyncLifetime
{
    /// <summary>
    /// Only these tables are cloned. The auth provider test works on the shared table instead and
    /// deletes the row it adds.
    /// </summary>
    private static readonly string[] Tables = { "LoggerSettingsEntity", "ProxySettingsEntity", "ExternalAuthIntervalsEntity" };

    /// <summary>
    /// Read on every access, so a missing variable fails at the first database call, which is
    /// InitializeAsync.
    /// </summary>
    private static string ConnectionString => Environment.GetEnvironmentVariable("SECURITY_TEST_POSTGRES")
        ?? throw new InvalidOperationException("SECURITY_TEST_POSTGRES is not set: run ./test.sh, which starts PostgreSQL");

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own name. The "N" format
    /// gives only lowercase hex digits, which keeps the unquoted name valid in the SQL below.
    /// </summary>
    private readonly string _schema = "settings_" + Guid.NewGuid().ToString("N");

    /// <summary>
    /// A new factory on every access. The appended Search Path makes unqualified table names
    /// resolve to this test's schema.
    /// </summary>
    private SettingsDbContextFactory Factory => new(ConnectionString + ";Search Path=" + _schema);

    private SettingsRepository Repository => new(null, Factory);

    public async Task InitializeAsync()
    {
        // Connects without the search path, since the schema does not exist yet.
        await using var context = new SettingsDbContextFactory(ConnectionString).CreateContext();
        // One batch creates the schema, then for each table a copy built with LIKE ... INCLUDING
        // ALL (defaults, constraints, indexes) and filled with the public table's rows. Each test
        // therefore starts from the rows the shared tables hold.
        await context.ExecuteAsync($"CREATE SCHEMA {_schema};" + string.Concat(Tables.Select(table =>
            $"CREATE TABLE {_schema}.\"{table}\" (LIKE public.\"{table}\" INCLUDING ALL); INSERT INTO {_schema}.\"{table}\" SELECT * FROM public.\"{table}\";")));
    }

    public async Task DisposeAsync()
    {
        await using var context = new SettingsDbContextFactory(ConnectionString).CreateContext();
        // CASCADE drops the copied tables together with the schema.
        await context.ExecuteAsync($"DROP SCHEMA {_schema} CASCADE");
    }

    [Fact]
    public async Task LoggerTargetsAreUpdatedAndReadBack()
    {
        // The first update stores an elastic target whose extra field must survive the round trip
        // through storage.
        var elastic = new ElasticSearchTarget { Host = "elastic.local", Port = 9200, IsEnabled = true, LogLevel = LogLevel.Error };
        elastic.ExtraFields["AppName"] = "tests";
        await Repository.UpdateLoggerSettingsAsync(new LoggerSettings { FileLoggingLevel = LogLevel.Info, ElasticSearchTarget = elastic }, default);
        // No elastic target this time: its row stays as the first update left it.
        await Repository.UpdateLoggerSettingsAsync(new LoggerSettings
        {
            FileLoggingLevel = LogLevel.Debug,
            SyslogTarget = new SyslogTarget { Host = "syslog.local", Port = 514, LogFormat = SyslogFormat.Cef, LogLevel = LogLevel.Warn }
        }, default);

        // The second update's Debug level replaced the first update's Info.
        Assert.Equal(LogLevel.Debug, (await Repository.GetFileLoggingLevelAsync(default)).LogLevel);
        var syslog = await Repository.GetSyslogSettingsAsync(default);
        Assert.Equal(("syslog.local", 514, SyslogFormat.Cef, LogLevel.Warn), (syslog.Host, syslog.Port, syslog.LogFormat, syslog.LogLevel));
        var stored = await Repository.GetElasticSearchSettingsAsync(default);
        Assert.Equal(("elastic.local", 9200, true, LogLevel.Error, "tests"), (stored.Host, stored.Port, stored.IsEnabled, stored.LogLevel, stored.ExtraFields["AppName"]));

        // Through MessagePack the extra fields come back as well.
        Assert.Equal("tests", MessagePackSerializer.Deserialize<ElasticSearchTarget>(MessagePackSerializer.Serialize(elastic)).ExtraFields["AppName"]);
        // ExtraFields is filled through a collection initializer, which calls the indexer on the
        // dictionary the property already holds, so the property must not start out null.
        var settings = new ElasticSearchSettings { Host = "elastic.local", ExtraFields = { ["AppName"] = "tests" } };
        Assert.Equal("tests", MessagePackSerializer.Deserialize<ElasticSearchSettings>(MessagePackSerializer.Serialize(settings)).ExtraFields["AppName"]);
    }

    [Fact]
    public async Task ProxyAndSsoRowsAreUpdatedAndReadBack()
    {
        // The intervals go in through UpdateSSOIntervalsAsync and come out through
        // GetSSOSettingsAsync, so all three fields must map to the same row in both directions.
        var sso = new SSOSettings { SessionLifetime = TimeSpan.FromHours(8), UserInactivateInterval = TimeSpan.FromDays(30), BlockUsersAfterInactiveIntervalExpires = true };
        await Repository.UpdateSSOIntervalsAsync(sso, default);
        var stored = await Repository.GetSSOSettingsAsync(default);
        Assert.Equal((TimeSpan.FromHours(8), TimeSpan.FromDays(30), true), (stored.SessionLifetime, stored.UserInactivateInterval, stored.BlockUsersAfterInactiveIntervalExpires));

        await using var context = Factory.CreateContext();
        // Without a filter this sets Data on every proxy row, so the overwrite by the next update
        // can be seen.
        await context.ProxySettings.Set(x => x.Data, "{\"host\":\"old\"}").UpdateAsync();
        await Repository.UpdateProxySettingsAsync(new ProxySettings(), default);
        // An empty ProxySettings is stored as "{}". SingleAsync also fails if the update left
        // anything other than exactly one row.
        Assert.Equal("{}", (await context.ProxySettings.SingleAsync()).Data);
        Assert.NotNull(await Repository.GetProxySettingsAsync(default));
    }

    [Fact]
    public async Task AllSettingsAreStoredAsGivenAndEmptySectionsKeepTheirRows()
    {
        // Stores a syslog host first, so the check below can show that the empty syslog section
        // leaves this row alone.
        await Repository.UpdateLoggerSettingsAsync(new LoggerSettings { SyslogTarget = new SyslogTarget { Host = "kept.local" } }, default);

        await Repository.UpdateAllSettingsAsync(new AggregatedSettings
        {
            BuiltinLoggerSettings = "{\"logLevel\":6}",
            SyslogLoggerSettings = "",
            AuthProviderIntervalsSettings = "{\"SessionLifetime\":\"01:00:00\"}",
            ProxySettings = "{\"host\":\"proxy.local\"}"
        }, default);

        // The builtin section's numeric logLevel of 6 reads back as LogLevel.Fatal.
        Assert.Equal(LogLevel.Fatal, (await Repository.GetFileLoggingLevelAsync(default)).LogLevel);
        // The empty SyslogLoggerSettings string did not overwrite the row written above.
        Assert.Equal("kept.local", (await Repository.GetSyslogSettingsAsync(default)).Host);
        Assert.Equal(TimeSpan.FromHours(1), (await Repository.GetSSOSettingsAsync(default)).SessionLifetime);
        await using var context = Factory.CreateContext();
        // Checked on the raw column: the proxy JSON is kept exactly as given.
        Assert.Equal("{\"host\":\"proxy.local\"}", (await context.ProxySettings.SingleAsync()).Data);
    }

    [Fact]
    public async Task AMissingRowReadsAsNullAndNoUpdateMakesIt()
    {
        await using var context = Factory.CreateContext();
        // These deletes hit this test's schema only, removing the syslog row and every proxy and
        // SSO row.
        await context.LoggingSettings.DeleteAsync(x => x.Target == "syslog");
        await context.ProxySettings.DeleteAsync();
        await context.ExternalAuthIntervals.DeleteAsync();

        Assert.Null(await Repository.GetSyslogSettingsAsync(default));
        Assert.Null(await Repository.GetProxySettingsAsync(default));
        Assert.Null(await Repository.GetSSOSettingsAsync(default));

        // With its row gone, writing a syslog target adds no row, while the file level in the same
        // call still updates.
        await Repository.UpdateLoggerSettingsAsync(new LoggerSettings { FileLoggingLevel = LogLevel.Info, SyslogTarget = new SyslogTarget() }, default);
        Assert.Null(await Repository.GetSyslogSettingsAsync(default));
        Assert.Equal(LogLevel.Info, (await Repository.GetFileLoggingLevelAsync(default)).LogLevel);

        // Proxy and SSO updates only update the row that is there.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Repository.UpdateProxySettingsAsync(new ProxySettings(), default));
        await Assert.ThrowsAsync<InvalidOperationException>(() => Repository.UpdateSSOIntervalsAsync(new SSOSettings(), default));
        // The builtin row written before the missing proxy row is rolled back.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Repository.UpdateAllSettingsAsync(
            new AggregatedSettings { BuiltinLoggerSettings = "{\"logLevel\":6}", ProxySettings = "{}" }, default));
        // Info is still the level because the failed aggregated update was rolled back as a whole.
        Assert.Equal(LogLevel.Info, (await Repository.GetFileLoggingLevelAsync(default)).LogLevel);
    }

    [Fact]
    public async Task AuthProviderRowIsUpdatedAndReadBack()
    {
        // No search path here, so this works on the shared auth provider table. The random id
        // keeps its row apart from other runs, and the last line removes it.
        await using var context = new SettingsDbContextFactory(ConnectionString).CreateContext();
        var providerId = Guid.NewGuid();
        var providers = context.GetTable<DbAuthProviderSettingsEntity>();
        await context.InsertAsync(DbAuthProviderSettingsEntity.ToDbConverter(providerId, new LdapConfigurationSettings { RootUserPassword = "first" }));
        // An update by the same id replaces the stored settings, so the read-back sees the second
        // password.
        await context.UpdateAsync(DbAuthProviderSettingsEntity.ToDbConverter(providerId, new LdapConfigurationSettings { RootUserPassword = "second" }));
        // FromDbConverter turns the stored row back into typed LDAP settings.
        var provider = DbAuthProviderSettingsEntity.FromDbConverter<LdapConfigurationSettings>(await providers.FirstAsync(x => x.Id == providerId));
        Assert.Equal("second", provider.RootUserPassword);
        await providers.DeleteAsync(x => x.Id == providerId);
    }
}
