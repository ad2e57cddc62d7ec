/*
 * Converts logging settings in both directions between the nested model form, where Elasticsearch
 * and Syslog entries sit under ExternalLoggingSettings, and the flat domain LoggerSettings with
 * its own target properties. It also adds maps that extract a single target from the external
 * settings model. Each map builds its destination by hand in a ConstructUsing lambda and marks the
 * members it fills as ignored, so AutoMapper's convention pass does not overwrite them. Host
 * strings are normalised the same way in every direction.
 */
using AI.Domain.Logging;
using AI.Enterprise.Models.Logging;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    /// <summary>
    /// The mapping profile for the file logger settings
    /// </summary>
    /// <seealso cref="AutoMapper.Profile" />
    public class LogSettingsMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogSettingsMappingProfile" /> class.
        /// </summary>
        /// <remarks>
        /// Mappings <br />
        /// - from <see cref="AI.Enterprise.Models.Logging.LogSettingsModel" /> -> <see cref="AI.Domain.Logging.LoggerSettings" /> <br />
        /// - from <see cref="AI.Domain.Logging.LoggerSettings" /> -> <see cref="AI.Enterprise.Models.Logging.LogSettingsModel" /> <br />
        /// - from <see cref="AI.Enterprise.Models.Logging.ExternalLoggingSettingsModel" /> -> <see cref="AI.Domain.Logging.ElasticSearchTarget" /> <br />
        /// - from <see cref="AI.Enterprise.Models.Logging.ExternalLoggingSettingsModel" /> -> <see cref="AI.Domain.Logging.SyslogTarget" />
        /// </remarks>
        public LogSettingsMappingProfile()
        {
            // All maps are registered here, when the profile is constructed, so they exist before
            // any configuration built from this profile is used.
            MapLogSettings();
        }

        private void MapLogSettings() 
        {

            // The three ignored members are exactly those set inside the constructor lambda.
            // Without the Ignore calls, AutoMapper would try to map them by name and reassign them
            // after construction.
            CreateMap<LogSettingsModel, LoggerSettings>()
            .ForMember(x => x.FileLoggingLevel, opt => opt.Ignore())
            .ForMember(x => x.ElasticSearchTarget, opt => opt.Ignore())
            .ForMember(x => x.SyslogTarget, opt => opt.Ignore())
            .ConstructUsing((p, _) =>
            {
                // FileLoggingLevel is copied directly. Each external target is only created when
                // the model has an entry for it.
                var obj = new LoggerSettings
                {
                    FileLoggingLevel = p.FileLoggingLevel
                };

                // The null-conditional handles a missing ExternalLoggingSettings:
                // ElasticSearchTarget is then left unset, just as when only the Elasticsearch
                // entry is absent.
                var eSearchTarget = p.ExternalLoggingSettings?.ElasticSearch;
                if (eSearchTarget != null)
                {
                    obj.ElasticSearchTarget = new ElasticSearchTarget
                    {
                        Host = eSearchTarget.Host?.Trim().TrimEnd('/'),
                        Port = eSearchTarget.Port,
                        IsEnabled = eSearchTarget.IsEnabled,
                        LogFormat = eSearchTarget.LogFormat,
                        LogLevel = eSearchTarget.LogLevel
                    };
                }

                // Follows the same rules as the Elasticsearch branch, including the Host
                // normalisation.
                var syslogTarget = p.ExternalLoggingSettings?.Syslog;
                if (syslogTarget != null)
                {
                    obj.SyslogTarget = new SyslogTarget
                    {
                        Host = syslogTarget.Host?.Trim().TrimEnd('/'),
                        Port = syslogTarget.Port,
                        IsEnabled = syslogTarget.IsEnabled,
                        LogFormat = syslogTarget.LogFormat,
                        LogLevel = syslogTarget.LogLevel
                    };
                }

                return obj;
            });

            // ExternalLoggingSettings and FileLoggingLevel are ignored because the lambda below
            // sets them. Letting convention mapping run would overwrite the nested object built
            // here.
            CreateMap<LoggerSettings, LogSettingsModel>()
            .ForMember(x => x.ExternalLoggingSettings, opt => opt.Ignore())
            .ForMember(x => x.FileLoggingLevel, opt => opt.Ignore())
            .ConstructUsing((p, _) =>
            {
                var obj = new LogSettingsModel
                {
                    FileLoggingLevel = p.FileLoggingLevel
                };

                // When neither target is set, the model's ExternalLoggingSettings stays null. So a
                // model whose external section exists but holds two null entries round-trips to a
                // model with a null section.
                if (p.SyslogTarget == null && p.ElasticSearchTarget == null)
                {
                    return obj;
                }

                // The container is created only when at least one target exists. Each entry inside
                // it is filled independently, so the other may stay null.
                obj.ExternalLoggingSettings = new ExternalLoggingSettingsModel();
                if (p.SyslogTarget != null)
                {
                    // Host is normalised again on the way out. A domain value that was set without
                    // passing through the forward map still comes back trimmed, with no trailing
                    // slash.
                    obj.ExternalLoggingSettings.Syslog = new SyslogTargetModel
                    {
                        Host = p.SyslogTarget.Host?.Trim().TrimEnd('/'),
                        Port = p.SyslogTarget.Port,
                        IsEnabled = p.SyslogTarget.IsEnabled,
                        LogFormat = p.SyslogTarget.LogFormat,
                        LogLevel = p.SyslogTarget.LogLevel
                    };
                }
                if (p.ElasticSearchTarget != null)
                {
                    // Uses the same field copy and Host normalisation as the Syslog branch.
                    obj.ExternalLoggingSettings.ElasticSearch = new ElasticSearchTargetModel
                    {
                        Host = p.ElasticSearchTarget.Host?.Trim().TrimEnd('/'),
                        Port = p.ElasticSearchTarget.Port,
                        IsEnabled = p.ElasticSearchTarget.IsEnabled,
                        LogFormat = p.ElasticSearchTarget.LogFormat,
                        LogLevel = p.ElasticSearchTarget.LogLevel,
                    };
                }

                return obj;
            });

            // Maps only the ElasticSearch section; a missing ElasticSearch entry gives null, as the
            // full mapping does. ForAllMembers Ignore stops
            // AutoMapper from overwriting the constructed values by convention afterwards.
            CreateMap<ExternalLoggingSettingsModel, ElasticSearchTarget>().ConstructUsing((p, _)
                 => p.ElasticSearch == null ? null : new ElasticSearchTarget
                 {
                        Host = p.ElasticSearch.Host?.Trim().TrimEnd('/'),
                        Port = p.ElasticSearch.Port,
                        IsEnabled = p.ElasticSearch.IsEnabled,
                        LogFormat = p.ElasticSearch.LogFormat,
                        LogLevel = p.ElasticSearch.LogLevel
                 }).ForAllMembers(opt => opt.Ignore());

            // Same pattern as the ElasticSearch map: a missing Syslog entry gives null, and every
            // member is ignored so the values set in the constructor are kept.
            CreateMap<ExternalLoggingSettingsModel, SyslogTarget>().ConstructUsing((p, _)
                 => p.Syslog == null ? null : new SyslogTarget
                 {
                     Host = p.Syslog.Host?.Trim().TrimEnd('/'),
                     Port = p.Syslog.Port,
                     IsEnabled = p.Syslog.IsEnabled,
                     LogFormat = p.Syslog.LogFormat,
                     LogLevel = p.Syslog.LogLevel
                 })
                .ForAllMembers(opt => opt.Ignore());
        }
    }
}
