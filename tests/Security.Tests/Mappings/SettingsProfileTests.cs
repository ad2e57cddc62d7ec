/*
 * Checks the AutoMapper configuration from AiprojSettingsFileMapper.Create for the settings types:
 * logging settings in the current and previous shapes, SSO settings, settings scopes, license, tag
 * and scan progress models. Each test builds a source object, maps it, and asserts on the result.
 * Some tests map the result back to check the round trip. Mapping into an existing object with
 * Map(source, destination) shows which destination members the map leaves alone.
 */
using AI.Domain.Logging;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Domain.Tags;
using LogLevel = AI.Enterprise.Contracts.LogLevel;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.License;
using AI.Enterprise.Models.Logging;
using AI.Enterprise.Models.SettingsProvider;
using AI.Enterprise.Models.Tags;
using AutoMapper;
using Xunit;
using Previous = AI.Enterprise.Models.PreviousVersion;

namespace Security.Tests.Mappings;

public class SettingsProfileTests
{
    /// <summary>
    /// xUnit creates the test class once per test, so each test gets its own freshly built mapper.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void LogSettingsTrimHostsAndKeepAbsentTargetsAbsent()
    {
        // The Syslog host carries surrounding spaces and a trailing slash, and the expected
        // "syslog.local" shows the map trims both. ElasticSearch is left unset on purpose.
        var model = new LogSettingsModel
        {
            FileLoggingLevel = LogLevel.Warn,
            ExternalLoggingSettings = new ExternalLoggingSettingsModel
            {
                Syslog = new SyslogTargetModel { Host = " syslog.local/ ", Port = 514, IsEnabled = true, LogFormat = SyslogFormat.Cef, LogLevel = LogLevel.Error },
            },
        };

        var settings = _mapper.Map<LoggerSettings>(model);
        Assert.Equal(LogLevel.Warn, settings.FileLoggingLevel);
        // A target missing from the model must map to null, not to an empty target object.
        Assert.Null(settings.ElasticSearchTarget);
        Assert.Equal(("syslog.local", 514, true, SyslogFormat.Cef, LogLevel.Error),
            (settings.SyslogTarget.Host, settings.SyslogTarget.Port, settings.SyslogTarget.IsEnabled, settings.SyslogTarget.LogFormat, settings.SyslogTarget.LogLevel));

        settings.ElasticSearchTarget = new ElasticSearchTarget { Host = "http://es:9200//", Port = 9200, LogFormat = ElasticSearchLogFormat.Json };
        var back = _mapper.Map<LogSettingsModel>(settings);
        Assert.Equal("http://es:9200", back.ExternalLoggingSettings.ElasticSearch.Host);
        Assert.Equal(ElasticSearchLogFormat.Json, back.ExternalLoggingSettings.ElasticSearch.LogFormat);
        Assert.Equal("syslog.local", back.ExternalLoggingSettings.Syslog.Host);
        // With neither target set, the reverse map gives null ExternalLoggingSettings rather than
        // an empty container.
        Assert.Null(_mapper.Map<LogSettingsModel>(new LoggerSettings { FileLoggingLevel = LogLevel.Info }).ExternalLoggingSettings);

        // The container model also maps straight onto a single target type. A target that is
        // absent, or a container with nothing in it, maps to null.
        Assert.Equal("syslog.local", _mapper.Map<SyslogTarget>(model.ExternalLoggingSettings).Host);
        Assert.Null(_mapper.Map<ElasticSearchTarget>(model.ExternalLoggingSettings));
        Assert.Null(_mapper.Map<SyslogTarget>(new ExternalLoggingSettingsModel()));
        // The same trimming applies on this direct map: "es/" becomes "es" and port 1 is kept.
        model.ExternalLoggingSettings.ElasticSearch = new ElasticSearchTargetModel { Host = "es/", Port = 1 };
        Assert.Equal(("es", 1), (_mapper.Map<ElasticSearchTarget>(model.ExternalLoggingSettings).Host, _mapper.Map<ElasticSearchTarget>(model.ExternalLoggingSettings).Port));
    }

    [Fact]
    public void PreviousLogSettingsCarrySyslogAsSplunkAndStructuredAsJson()
    {
        // The previous shape has Splunk where Syslog is now, and an IsStructured flag where the
        // format enum is now.
        var model = new Previous.LogSettingsModel
        {
            FileLoggingLevel = LogLevel.Debug,
            ExternalLoggingSettings = new Previous.ExternalLoggingSettingsModel
            {
                Splunk = new Previous.SplunkTargetModel { Host = "splunk/", Port = 8088, IsStructured = true, LogLevel = LogLevel.Info },
                ElasticSearch = new Previous.ElasticSearchTargetModel { Host = "es", IsStructured = false },
            },
        };

        var settings = _mapper.Map<LoggerSettings>(model);
        // Splunk lands on SyslogTarget, IsStructured true becomes SyslogFormat.Json, and "splunk/"
        // is trimmed to "splunk".
        Assert.Equal(("splunk", 8088, SyslogFormat.Json, LogLevel.Info), (settings.SyslogTarget.Host, settings.SyslogTarget.Port, settings.SyslogTarget.LogFormat, settings.SyslogTarget.LogLevel));
        // IsStructured false becomes ElasticSearchLogFormat.Normal.
        Assert.Equal(ElasticSearchLogFormat.Normal, settings.ElasticSearchTarget.LogFormat);
        Assert.Equal(SyslogFormat.Json, _mapper.Map<SyslogTarget>(model.ExternalLoggingSettings).LogFormat);
        Assert.Equal(ElasticSearchLogFormat.Normal, _mapper.Map<ElasticSearchTarget>(model.ExternalLoggingSettings).LogFormat);
        Assert.Null(_mapper.Map<SyslogTarget>(new Previous.ExternalLoggingSettingsModel()));
        Assert.Null(_mapper.Map<ElasticSearchTarget>(new Previous.ExternalLoggingSettingsModel()));

        // Clearing ElasticSearch checks that the reverse map leaves the previous ElasticSearch
        // model null. Syslog in Json format must come back as IsStructured true.
        settings.ElasticSearchTarget = null;
        var back = _mapper.Map<Previous.LogSettingsModel>(settings);
        Assert.True(back.ExternalLoggingSettings.Splunk.IsStructured);
        Assert.Null(back.ExternalLoggingSettings.ElasticSearch);
        Assert.Null(_mapper.Map<Previous.LogSettingsModel>(new LoggerSettings()).ExternalLoggingSettings);
    }

    [Fact]
    public void ServiceSettingsKeepTheIntervalsTheModelDoesNotCarry()
    {
        // The stored settings hold two intervals that the model below never sets.
        var stored = new SSOSettings { SessionLifetime = TimeSpan.FromHours(1), UserInactivateCheckInterval = TimeSpan.FromDays(1), RecordsLoggingInterval = TimeSpan.FromMinutes(5) };
        // Mapping into the existing object replaces SessionLifetime (1 hour becomes 8 hours) and
        // sets the block flag, while the 1-day and 5-minute intervals must survive.
        _mapper.Map(new SSOSettingsModel { SessionLifetime = TimeSpan.FromHours(8), BlockUsersAfterInactiveIntervalExpires = true }, stored);
        Assert.Equal((TimeSpan.FromHours(8), true, TimeSpan.FromDays(1), TimeSpan.FromMinutes(5)),
            (stored.SessionLifetime, stored.BlockUsersAfterInactiveIntervalExpires, stored.UserInactivateCheckInterval, stored.RecordsLoggingInterval));

        // The scope is built from a scope type and a property dictionary, and the model must keep
        // both.
        var scope = _mapper.Map<SettingsScopeModel>(new SettingsScope(AuthScopeType.Common, new Dictionary<string, object> { ["ConnectionString"] = "Host=db" }));
        Assert.Equal(AuthScopeType.Common, scope.Scope);
        Assert.Equal("Host=db", scope.Properties["ConnectionString"]);
    }

    [Fact]
    public void SmallConventionMapsCopyTheirMembers()
    {
        // Only three members are set. IsValid and Key are expected at their defaults, false and
        // null.
        var previous = _mapper.Map<EnterpriseLicensePreviousModel>(new EnterpriseLicenseModel { LicenseNumber = 7, Client = "ACME", MaxAgents = 3 });
        Assert.Equal((7, "ACME", 3, false, null), (previous.LicenseNumber, previous.Client, previous.MaxAgents, previous.IsValid, previous.Key));

        // A tag goes to TagModel and back and must keep both its type and its value.
        var tag = _mapper.Map<Tag>(_mapper.Map<TagModel>(new Tag { Type = TagType.Environment, Value = "linux" }));
        Assert.Equal((TagType.Environment, "linux"), (tag.Type, tag.Value));

        // ScanProgress is built from its stage, sub-stage and value in that order, and these land
        // on Stage, SubStage and Value.
        var progress = _mapper.Map<ScanProgressModel>(new ScanProgress(Stage.Scanning, "taint", 40));
        Assert.Equal((Stage.Scanning, "taint", 40), (progress.Stage, progress.SubStage, progress.Value));
        // The sub-stage is absent in the model and comes back null. The whole value is compared
        // with Assert.Equal, so the test relies on ScanProgress's own equality.
        Assert.Equal(new ScanProgress(Stage.Done, null, 100), _mapper.Map<ScanProgress>(new ScanProgressModel { Stage = Stage.Done, Value = 100 }));
    }
}
