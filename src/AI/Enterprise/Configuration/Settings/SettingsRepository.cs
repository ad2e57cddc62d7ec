/*
 * Stores and reads logger, proxy and external-auth interval settings as JSON in three tables, with
 * each call doing its database work through the base class's UsingContextAsync. Logger rows are
 * told apart by fixed target names. The proxy and interval tables are treated as holding one row,
 * whose id is looked up before every write. Updates only change rows that already exist, and the
 * methods that write several rows do so inside one transaction.
 */
using LinqToDB;
using LinqToDB.Async;
using Microsoft.Extensions.Logging;
using Repository.Sql.Common;
using AI.Domain.Logging;
using Utilities.Common.Extensions;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using Messages.DataContracts.GlobalSettings;

namespace AI.Enterprise.Configuration.Settings;

public sealed class SettingsRepository : RepositoryImpl<SettingsDbContext>, ISettingsRepository
{
    /// <summary>
    /// Primary-key values of the three logger rows; reads and writes must use the same names or
    /// they will not find the row.
    /// </summary>
    private const string BuiltinLoggerSettingsName = "builtin";
    private const string ElasticSearchLoggerSettingsName = "elastic";
    private const string SyslogLoggerSettingsName = "syslog";

    public SettingsRepository(ILogger<SettingsRepository> logger, SettingsDbContextFactory contextFactory) : base(logger, contextFactory)
    {
    }

    /// <summary>
    /// A missing row reads as null.
    /// </summary>
    public Task<BuiltinTarget?> GetFileLoggingLevelAsync(CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        // When no row matches, the result is null, and the null-conditional call then returns null
        // without deserializing.
        var entity = await context.LoggingSettings
            .FirstOrDefaultAsync(x => x.Target == BuiltinLoggerSettingsName, cancellationToken);
        return entity?.FromDbConverter<BuiltinTarget>();
    });

    public Task<ElasticSearchTarget?> GetElasticSearchSettingsAsync(CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        var entity = await context.LoggingSettings
            .FirstOrDefaultAsync(x => x.Target == ElasticSearchLoggerSettingsName, cancellationToken);
        return entity?.FromDbConverter<ElasticSearchTarget>();
    });

    public Task<SyslogTarget?> GetSyslogSettingsAsync(CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        var entity = await context.LoggingSettings
            .FirstOrDefaultAsync(x => x.Target == SyslogLoggerSettingsName, cancellationToken);
        return entity?.FromDbConverter<SyslogTarget>();
    });

    public Task UpdateLoggerSettingsAsync(LoggerSettings loggerSettings, CancellationToken cancellationToken) => UsingContextAsync(async (context) =>
    {
        // The transaction groups up to three updates so that they are committed together.
        var transaction = await context.BeginTransactionAsync(cancellationToken);
        try
        {
            // The builtin row is written on every call and wraps only the file logging level. The
            // syslog and elastic rows are written only when their targets are non-null, so leaving
            // a target null keeps its stored settings.
            await context.UpdateAsync(DbLoggerSettingsEntity.ToDbConverter(new BuiltinTarget
            { LogLevel = loggerSettings.FileLoggingLevel }, BuiltinLoggerSettingsName), token: cancellationToken);

            if (loggerSettings.SyslogTarget is not null)
            {
                await context.UpdateAsync(DbLoggerSettingsEntity.ToDbConverter(loggerSettings.SyslogTarget, SyslogLoggerSettingsName), token: cancellationToken);
            }

            if(loggerSettings.ElasticSearchTarget is not null)
            {
                await context.UpdateAsync(DbLoggerSettingsEntity.ToDbConverter(loggerSettings.ElasticSearchTarget, ElasticSearchLoggerSettingsName), token: cancellationToken);
            }

            // Reached only if every update succeeded. An exception before this point skips the
            // commit, and the finally block disposes the uncommitted transaction, so none of this
            // call's updates are kept.
            await transaction.CommitAsync(cancellationToken);

            return Task.CompletedTask;
        }
        finally
        {
            if (transaction is not null)
            {
                await transaction.DisposeAsync();
            }
        }
    });

    /// <summary>
    /// The new data is written under the id of the first proxy row. First throws when the table is
    /// empty, and no row is ever inserted.
    /// </summary>
    public Task UpdateProxySettingsAsync(ProxySettings proxySettings, CancellationToken cancellationToken) => UsingContextAsync(context => context.UpdateAsync(DbProxySettingsEntity.ToDbConverter(proxySettings, context.ProxySettings.First().Id), token: cancellationToken));

    public Task<ProxySettings?> GetProxySettingsAsync(CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        // Reads whichever row comes first, with no filter, matching the single-row use in the
        // update.
        var entity = await context.ProxySettings.FirstOrDefaultAsync(cancellationToken);
        return entity?.FromDbConverter<ProxySettings>();
    });

    /// <summary>
    /// Same single-row pattern as the proxy update, applied to the interval table.
    /// </summary>
    public Task UpdateSSOIntervalsAsync(SSOSettings ssoSettings, CancellationToken cancellationToken) => UsingContextAsync(context => context.UpdateAsync(DbExternalAuthIntervalsEntity.ToDbConverter(ssoSettings, context.ExternalAuthIntervals.First().Id), token: cancellationToken));

    public Task<SSOSettings?> GetSSOSettingsAsync(CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        var entity = await context.ExternalAuthIntervals.FirstOrDefaultAsync(cancellationToken);
        return entity?.FromDbConverter<SSOSettings>();
    });

    public Task UpdateAllSettingsAsync(AggregatedSettings aggregatedSettings, CancellationToken cancellationToken) => UsingContextAsync(async context =>
    {
        var transaction = await context.BeginTransactionAsync(cancellationToken);
        try
        {
            // These strings are taken as finished JSON and written to Data directly, bypassing the
            // entity serializer. A null or empty value leaves its row unchanged.
            if (!aggregatedSettings.BuiltinLoggerSettings.IsNullOrEmpty())
            {
                await context.UpdateAsync(new DbLoggerSettingsEntity
                {
                    Target = BuiltinLoggerSettingsName,
                    Data = aggregatedSettings.BuiltinLoggerSettings
                }, token: cancellationToken);
            }

            if (!aggregatedSettings.ElasticLoggerSettings.IsNullOrEmpty())
            {
                await context.UpdateAsync(new DbLoggerSettingsEntity
                {
                    Target = ElasticSearchLoggerSettingsName,
                    Data = aggregatedSettings.ElasticLoggerSettings
                }, token: cancellationToken);
            }

            if (!aggregatedSettings.SyslogLoggerSettings.IsNullOrEmpty())
            {
                await context.UpdateAsync(new DbLoggerSettingsEntity
                {
                    Target = SyslogLoggerSettingsName,
                    Data = aggregatedSettings.SyslogLoggerSettings
                }, token: cancellationToken);
            }

            if (!aggregatedSettings.ProxySettings.IsNullOrEmpty())
            {
                await context.UpdateAsync(new DbProxySettingsEntity
                {
                    Id = context.ProxySettings.First().Id,
                    Data = aggregatedSettings.ProxySettings
                }, token: cancellationToken);
            }

            if (!aggregatedSettings.AuthProviderIntervalsSettings.IsNullOrEmpty())
            {
                await context.UpdateAsync(new DbExternalAuthIntervalsEntity
                {
                    Id = context.ExternalAuthIntervals.First().Id,
                    Data = aggregatedSettings.AuthProviderIntervalsSettings
                }, token: cancellationToken);
            }

            // Commits all non-empty updates together; if every value was empty, the commit carries
            // no changes.
            await transaction.CommitAsync(cancellationToken);
            return Task.CompletedTask;
        }
        finally
        {
            if (transaction is not null)
            {
                await transaction.DisposeAsync();
            }
        }
    });
}
