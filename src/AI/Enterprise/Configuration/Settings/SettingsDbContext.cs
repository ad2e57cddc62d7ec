/*
 * linq2db connection that exposes the logger, proxy and external-auth interval tables. Its
 * constructor registers converters that relabel any DateTime or nullable DateTime whose Kind is
 * Unspecified as UTC without changing its ticks. Local and Utc values, and null, pass through
 * unchanged.
 */
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Data;
using LinqToDB.Mapping;

namespace AI.Enterprise.Configuration.Settings;

public sealed class SettingsDbContext : DataConnection
{
    public SettingsDbContext(DataOptions dataOptions) : base(dataOptions)
    {
        MappingSchema.SetConverter<DateTime, DateTime>(
            x => x.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(x, DateTimeKind.Utc) : x,
            ConversionType.Common);

        MappingSchema.SetConverter<DateTime?, DateTime?>(
            x => x?.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(x.Value, DateTimeKind.Utc) : x,
            ConversionType.Common);
    }

    public ITable<DbLoggerSettingsEntity> LoggingSettings => this.GetTable<DbLoggerSettingsEntity>();

    public ITable<DbProxySettingsEntity> ProxySettings => this.GetTable<DbProxySettingsEntity>();

    public ITable<DbExternalAuthIntervalsEntity> ExternalAuthIntervals => this.GetTable<DbExternalAuthIntervalsEntity>();
}
