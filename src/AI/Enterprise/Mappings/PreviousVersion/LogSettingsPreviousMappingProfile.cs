/*
 * AutoMapper profile that converts logging settings between the older model shape and the domain
 * LoggerSettings, in both directions. In that model, ElasticSearch and Splunk blocks sit under
 * ExternalLoggingSettings; the domain holds ElasticSearchTarget and SyslogTarget, with Splunk
 * corresponding to SyslogTarget. Each map builds its whole result inside ConstructUsing and
 * ignores the members it sets, so AutoMapper's member-by-member pass does not reassign them.
 * IsStructured true corresponds to the Json format and false to Normal. Hosts are trimmed of
 * whitespace and trailing slashes in every map.
 */
using AutoMapper;
using AI.Domain.Logging;
using AI.Enterprise.Models.PreviousVersion;

namespace AI.Enterprise.Mappings.PreviousVersion;

public class LogSettingsPreviousMappingProfile : Profile
{
    public LogSettingsPreviousMappingProfile()
    {
        MapLogSettings();
    }

    private void MapLogSettings()
    {
        // Model to domain: FileLoggingLevel is copied directly, and each target is built only when
        // its block is present.
        CreateMap<LogSettingsModel, LoggerSettings>()
            .ForMember(x => x.FileLoggingLevel, opt => opt.Ignore())
            .ForMember(x => x.ElasticSearchTarget, opt => opt.Ignore())
            .ForMember(x => x.SyslogTarget, opt => opt.Ignore())
            .ConstructUsing((p, _) =>
            {
                var s = new LoggerSettings
                {
                    FileLoggingLevel = p.FileLoggingLevel
                };

                // A null ExternalLoggingSettings or a null ElasticSearch block leaves
                // ElasticSearchTarget unassigned here.
                if (p.ExternalLoggingSettings?.ElasticSearch != null)
                {
                    s.ElasticSearchTarget = new ElasticSearchTarget
                    {
                        Host = p.ExternalLoggingSettings.ElasticSearch.Host?.Trim().TrimEnd('/'),
                        Port = p.ExternalLoggingSettings.ElasticSearch.Port,
                        IsEnabled = p.ExternalLoggingSettings.ElasticSearch.IsEnabled,
                        LogFormat = p.ExternalLoggingSettings.ElasticSearch.IsStructured ? ElasticSearchLogFormat.Json : ElasticSearchLogFormat.Normal,
                        LogLevel = p.ExternalLoggingSettings.ElasticSearch.LogLevel
                    };
                }

                if (p.ExternalLoggingSettings?.Splunk != null)
                {
                    // The Splunk block becomes a SyslogTarget with the same host, port, enabled
                    // flag and level.
                    s.SyslogTarget = new SyslogTarget
                    {
                        Host = p.ExternalLoggingSettings.Splunk.Host?.Trim().TrimEnd('/'),
                        Port = p.ExternalLoggingSettings.Splunk.Port,
                        IsEnabled = p.ExternalLoggingSettings.Splunk.IsEnabled,
                        LogFormat = p.ExternalLoggingSettings.Splunk.IsStructured ? SyslogFormat.Json : SyslogFormat.Normal,
                        LogLevel = p.ExternalLoggingSettings.Splunk.LogLevel
                    };
                }

                return s;
            });

        // Domain to model, the reverse of the map above.
        CreateMap<LoggerSettings, LogSettingsModel>()
            .ForMember(x => x.ExternalLoggingSettings, opt => opt.Ignore())
            .ForMember(x => x.FileLoggingLevel, opt => opt.Ignore())
            .ConstructUsing((p, _) =>
            {
                var s = new LogSettingsModel()
                {
                    FileLoggingLevel = p.FileLoggingLevel
                };

                // With no targets at all, ExternalLoggingSettings is left unset rather than set to
                // an empty block.
                if (p.SyslogTarget == null && p.ElasticSearchTarget == null)
                {
                    return s;
                }

                // Created only when at least one target exists; the block for a missing target
                // stays unset.
                s.ExternalLoggingSettings = new ExternalLoggingSettingsModel();

                if (p.SyslogTarget != null)
                {
                    // IsStructured is true only for SyslogFormat.Json, so any other format value
                    // maps to false.
                    s.ExternalLoggingSettings.Splunk = new SplunkTargetModel
                    {
                        Host = p.SyslogTarget.Host?.Trim().TrimEnd('/'),
                        Port = p.SyslogTarget.Port,
                        IsEnabled = p.SyslogTarget.IsEnabled,
                        IsStructured = p.SyslogTarget.LogFormat == SyslogFormat.Json,
                        LogLevel = p.SyslogTarget.LogLevel
                    };
                }

                if (p.ElasticSearchTarget != null)
                {
                    s.ExternalLoggingSettings.ElasticSearch = new ElasticSearchTargetModel
                    {
                        Host = p.ElasticSearchTarget.Host?.Trim().TrimEnd('/'),
                        Port = p.ElasticSearchTarget.Port,
                        IsEnabled = p.ElasticSearchTarget.IsEnabled,
                        IsStructured = p.ElasticSearchTarget.LogFormat == ElasticSearchLogFormat.Json,
                        LogLevel = p.ElasticSearchTarget.LogLevel
                    };
                }

                return s;
            });
        
        // Maps the wrapper straight to a single target and returns null when the ElasticSearch
        // block is absent; ForAllMembers Ignore stops AutoMapper from copying properties onto the
        // constructed object.
        CreateMap<ExternalLoggingSettingsModel, ElasticSearchTarget>()
            .ConstructUsing((p, _) => p.ElasticSearch == null ? null : new ElasticSearchTarget
            {
                Host = p.ElasticSearch.Host?.Trim().TrimEnd('/'),
                Port = p.ElasticSearch.Port,
                IsEnabled = p.ElasticSearch.IsEnabled,
                LogFormat = p.ElasticSearch.IsStructured ? ElasticSearchLogFormat.Json : ElasticSearchLogFormat.Normal,
                LogLevel = p.ElasticSearch.LogLevel
            })
            .ForAllMembers(opt => opt.Ignore());

        // Same pattern for the Splunk block, which yields a SyslogTarget or null.
        CreateMap<ExternalLoggingSettingsModel, SyslogTarget>()
            .ConstructUsing((p, _) => p.Splunk == null ? null : new SyslogTarget
            {
                Host = p.Splunk.Host?.Trim().TrimEnd('/'),
                Port = p.Splunk.Port,
                IsEnabled = p.Splunk.IsEnabled,
                LogFormat = p.Splunk.IsStructured ? SyslogFormat.Json : SyslogFormat.Normal,
                LogLevel = p.Splunk.LogLevel
            })
            .ForAllMembers(opt => opt.Ignore());
    }
}
