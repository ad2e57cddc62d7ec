/*
 * Rebuilds the running NLog configuration from LoggerSettings while the application runs.
 * Reconfigure takes a lock without waiting. ChangeLoggingConfiguration then moves the file-target
 * rules to a new minimum level. For the syslog and Elasticsearch settings, it removes any earlier
 * target and rule by name, then builds a fresh target if that setting is enabled. Each target and
 * its rule share one name ("Syslog", "SyslogCef", "ElasticSearch" or "ElasticBufferingWrapper"),
 * and later calls use that name to find and remove them. The configuration is reassigned and
 * existing loggers refreshed only when some step reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Schema;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.StructuredLogging.Json;
using NLog.Targets;
using NLog.Targets.ElasticSearch;
using NLog.Targets.Syslog;
using NLog.Targets.Syslog.MessageCreation;
using NLog.Targets.Syslog.Rfc5424;
using NLog.Targets.Syslog.Settings;
using NLog.Targets.Wrappers;
using Utilities.Common.Extensions;
using ILogger = NLog.ILogger;
using LogLevel = NLog.LogLevel;
using ProtocolType = NLog.Targets.Syslog.Settings.ProtocolType;

namespace AI.Domain.Logging.Extensions;

public static class LoggerConfigurationExtensions
{
    /// <summary>
    /// Builds an Elasticsearch target wrapped in an asynchronous buffer. It returns null when no
    /// settings are given, and AddLogConfig treats that as nothing to add.
    /// </summary>
    private static Target CreateTarget(LoggingConfiguration configuration, ElasticSearchTarget settings)
    {
        if (settings is null)
        {
            return null;
        }
        // The plain format reuses the layout of the "allFile" file target when it exists, so
        // Elasticsearch entries match the file log. Without that target, a similar built-in layout
        // is used.
        var fileTarget = configuration.FindTargetByName("allFile") as FileTarget;

        // The index layout gives one index per day, named from the apiName NLog variable plus the
        // date. In JSON format the message is sent alone and the extra fields carry the context.
        var target = new NLog.Targets.ElasticSearch.ElasticSearchTarget
        {
            Name = "ElasticSearch", Uri = $"{settings.Host}:{settings.Port}",
            Layout = settings.LogFormat switch
            {
                ElasticSearchLogFormat.Json => new SimpleLayout
                {
                    Text = "${message}"
                },
                ElasticSearchLogFormat.Plain => fileTarget?.Layout
                                                ?? new SimpleLayout
                                                {
                                                    Text = string.Join("  ", "${machinename}", "${date:format=HH\\:mm\\:ss.fffzz}",
                                                        "${pad:padding=5:inner=${level:uppercase=true}}",
                                                        "${message}${onexception:${newline}--- details ${pad:padCharacter=-:padding=68:inner=}${newline}${newline}${exception:format=toString:innerFormat=toString:maxInnerExceptionLevel=10}${newline}${pad:padCharacter=-:padding=80:inner=}")
                                                },
                _ => new SimpleLayout
                {
                    Text = "${message}"
                },
            },
            Index = new SimpleLayout { Text = "${var:apiName}-${date:format=yyyy.MM.dd}" },
            Fields = GetElasticExtraFields(settings)
        };

        // Events are queued and written in the background. Once 10000 are waiting, new events are
        // discarded instead of blocking the callers. The wrapper's name becomes the rule name, so
        // RemoveLogConfig removes both this name and the inner target's name.
        var asyncWrapper = new AsyncTargetWrapper(target)
        {
            Name = "ElasticBufferingWrapper", OverflowAction = AsyncTargetWrapperOverflowAction.Discard, QueueLimit = 10000
        };

        return asyncWrapper;
    }

    /// <summary>
    /// Non-JSON formats get only a machine field. JSON gets the merged default and configured
    /// fields. All field names are lower-cased.
    /// </summary>
    private static IList<Field> GetElasticExtraFields(ElasticSearchTarget settings)
    {
        if (settings.LogFormat != ElasticSearchLogFormat.Json)
        {
            return new List<Field>
            {
                new()
                {
                    Name = "Machine".ToLower(),
                    Layout = new SimpleLayout { Text = "${machinename}" }
                },
            };
        }
        return GetExtraFields(settings)
            .Select(x => new Field
            {
                Name = x.Key.ToLower(),
                Layout = new SimpleLayout { Text = x.Value }
            })
            .ToList();
    }

    private static readonly ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Lets only one thread at a time rewrite the shared NLog configuration.
    /// </summary>
    private static readonly object _syncRoot = new();

    /// <summary>
    /// The syslog layouts below name ${cef-message} and jsonwithdefproperties: NLog knows them
    /// once their types are registered.
    /// </summary>
    static LoggerConfigurationExtensions()
    {
        NLog.LogManager.Setup().SetupExtensions(s => s.RegisterType<LayoutRenderers.CefMessageLayoutRenderer>().RegisterType<Layouts.JsonWithDefinedPropertiesLayout>());
    }
    
    /// <summary>
    /// Applies the settings to the live NLog configuration. Null settings are logged and ignored.
    /// If another thread holds the lock, this call returns at once and its settings are not applied
    /// at all.
    /// </summary>
    public static void Reconfigure(this LoggerSettings settings)
    {
        if (settings == null)
        {
            _logger.Error("Failed to reconfigure existing loggers. Log settings is empty");
            return;
        }
        _logger.Trace("Reconfigure log settings started. Log level: {}", settings.FileLoggingLevel);

        var changed = false;

        if (Monitor.TryEnter(_syncRoot))
        {
            // The configuration object is edited in place. Assigning it back below is what makes
            // NLog take up the edits.
            var configuration = NLog.LogManager.Configuration;

            try
            {
                // If this throws, changed stays false, so the finally block does not reassign the
                // configuration. Edits already made in place remain, and the lock is still
                // released.
                changed = ChangeLoggingConfiguration(configuration, settings);
            }
            catch
            {
                _logger.Error("Failed to change log configuration");
                throw;
            }
            finally
            {
                if (changed)
                {
                    NLog.LogManager.Configuration = configuration;
                    // Existing logger instances keep their earlier target lists; this call points
                    // them at the new rules.
                    NLog.LogManager.ReconfigExistingLoggers();
                    _logger.Debug("Reconfigure existing loggers with new settings finished");
                }
                else
                {
                    _logger.Debug("Log configuration not changed");
                }
                Monitor.Exit(_syncRoot);
            }
        }
        else
        {
            _logger.Warn("Reconfigure existing loggers not started. Already processing from another thread");
            return;
        }

        _logger.Trace("Reconfigure log settings finished");
    }

    /// <summary>
    /// Uses |= instead of a short-circuit operator, so every step runs even after an earlier one
    /// has reported a change.
    /// </summary>
    private static bool ChangeLoggingConfiguration(LoggingConfiguration configuration, LoggerSettings logSettings)
    {
        var changed = false;

        changed |= ChangeFileLogLevel(configuration, logSettings.FileLoggingLevel);

        changed |= ChangeTargetLogConfig(configuration, logSettings.SyslogTarget);
        changed |= ChangeTargetLogConfig(configuration, logSettings.ElasticSearchTarget);

        return changed;
    }

    /// <summary>
    /// Sets every rule that writes to a file target to log from the new level up to Fatal. With no
    /// file targets, it returns false and leaves the rules alone.
    /// </summary>
    private static bool ChangeFileLogLevel(LoggingConfiguration configuration, AI.Enterprise.Contracts.LogLevel level)
    {
        // ToDictionary throws if two file targets share a name.
        var fileTargets = configuration.AllTargets.OfType<FileTarget>()
            .ToDictionary(x => x.Name, x => x);

        if (fileTargets.IsNullOrEmpty())
        {
            return false;
        }

        var newNLogLevel = ToNLogLevel(level);

        var changed = false;
        foreach (var rule in configuration.LoggingRules)
        {
            foreach (var target in rule.Targets)
            {
                if(!fileTargets.TryGetValue(target.Name, out var _))
                {
                    continue;
                }

                // A rule is treated as already set when its first enabled level equals the new
                // one. For example, a rule covering Info to Fatal is skipped for a new level of
                // Info, but is reset to Debug through Fatal for a new level of Debug.
                var firstLogLevel = rule.Levels.FirstOrDefault();
                if (firstLogLevel == newNLogLevel)
                {
                    continue;
                }

                // Clears every level first, so a lower minimum that was enabled before does not
                // stay on. Undefined maps to Off, which lies above Fatal, so the range that
                // follows enables nothing.
                rule.DisableLoggingForLevels(LogLevel.Trace, LogLevel.Fatal);
                rule.EnableLoggingForLevels(newNLogLevel, LogLevel.Fatal);
                changed = true;

            }
        }
        return changed;
    }

    /// <summary>
    /// Always removes the earlier target of this kind, then adds a new one only when enabled.
    /// Disabling therefore removes the target, and an enabled target is rebuilt from the current
    /// settings. The result is reported as a change even when the rebuilt target is the same.
    /// </summary>
    private static bool ChangeTargetLogConfig(LoggingConfiguration configuration, ITargetSettings target)
    {
        if (target == null)
        {
            return false;
        }

        var changed = false;
        changed |= RemoveLogConfig(configuration, target);
        if (target.IsEnabled)
        {
            changed |= AddLogConfig(configuration, target);
        }

        return changed;
    }

    /// <summary>
    /// Builds the target that fits the settings type and adds its rule or rules. It returns false
    /// for unknown settings types. Building a syslog target throws when the host is not a udp or
    /// tcp URI.
    /// </summary>
    private static bool AddLogConfig(LoggingConfiguration configuration, ITargetSettings settings)
    {
        var target = settings switch
        {
            SyslogTarget syslog => CreateTarget(syslog),
            ElasticSearchTarget elastic => CreateTarget(configuration, elastic),
            _ => null
        };

        if (target == null)
        {
            return false;
        }

        var level = settings.LogLevel.ToNLogLevel();

        // Only the CEF syslog target gets the extra rule.
        if (target.Name == "SyslogCef")
        {
            AddCefRule(configuration, target, level, target.Name);
        }
        else
        {
            AddRule(configuration, target, level, target.Name);
        }

        return true;
    }

    /// <summary>
    /// Inserts a final rule at the front that matches only loggers named exactly "SyslogCef". Their
    /// events go to this target and no later rule sees them. A catch-all rule is then added as
    /// well, so other loggers also reach the target.
    /// </summary>
    private static void AddCefRule(LoggingConfiguration configuration, Target target, LogLevel minLevel, string ruleName = null)
    {
        var rule = new LoggingRule(ruleName);
        rule.EnableLoggingForLevels(minLevel, LogLevel.Fatal);
        rule.Targets.Add(target);
        rule.LoggerNamePattern = target.Name;
        rule.Final = true;
        configuration.LoggingRules.Insert(0, rule);
        AddRule(configuration, target, minLevel, ruleName);
    }

    /// <summary>
    /// Appends a rule for all logger names at the end, so it is checked after every rule already
    /// present.
    /// </summary>
    private static void AddRule(LoggingConfiguration configuration, Target target, LogLevel minLevel, string ruleName = null)
    {
        var rule = new LoggingRule(ruleName);
        rule.EnableLoggingForLevels(minLevel, LogLevel.Fatal);
        rule.Targets.Add(target);
        rule.LoggerNamePattern = "*";

        configuration.LoggingRules.Add(rule);
    }

    /// <summary>
    /// Undefined and any value not listed map to Off.
    /// </summary>
    public static LogLevel ToNLogLevel(this AI.Enterprise.Contracts.LogLevel level)
    {
        return level switch
        {
            AI.Enterprise.Contracts.LogLevel.Undefined => LogLevel.Off,
            AI.Enterprise.Contracts.LogLevel.Trace => LogLevel.Trace,
            AI.Enterprise.Contracts.LogLevel.Debug => LogLevel.Debug,
            AI.Enterprise.Contracts.LogLevel.Info => LogLevel.Info,
            AI.Enterprise.Contracts.LogLevel.Warn => LogLevel.Warn,
            AI.Enterprise.Contracts.LogLevel.Error => LogLevel.Error,
            AI.Enterprise.Contracts.LogLevel.Fatal => LogLevel.Fatal,
            _ => LogLevel.Off
        };
    }

    /// <summary>
    /// Syslog settings remove both possible names, because the format decided whether the target
    /// was called Syslog or SyslogCef. Elasticsearch settings remove both the inner target name and
    /// the wrapper name. The single | makes both removals run.
    /// </summary>
    private static bool RemoveLogConfig(LoggingConfiguration configuration, ITargetSettings settings)
    {
        return settings switch
        {
            SyslogTarget _ => RemoveLogConfig(configuration, "Syslog") | RemoveLogConfig(configuration, "SyslogCef"),
            ElasticSearchTarget _ => RemoveLogConfig(configuration, "ElasticSearch") |
                                     RemoveLogConfig(configuration, "ElasticBufferingWrapper"),
            _ => false
        };
    }

    /// <summary>
    /// Disposes and removes the named target, then removes the rule with the same name. It returns
    /// true if either one existed.
    /// </summary>
    private static bool RemoveLogConfig(LoggingConfiguration configuration, string name)
    {
        var removed = false;

        var oldTarget = configuration.FindTargetByName(name);
        if (oldTarget != null)
        {
            oldTarget.Dispose();
            configuration.RemoveTarget(name);
            removed = true;
        }
        removed |= configuration.RemoveRuleByName(name);

        return removed;
    }

    /// <summary>
    /// For an absolute URI, it drops the scheme, port and path and keeps only the host name. A
    /// string that does not parse as an absolute URI is returned unchanged.
    /// </summary>
    private static string GetUriWithoutScheme(string host)
    {
        if (!System.Uri.TryCreate(host, UriKind.Absolute, out var uri))
        {
            return host;
        }

        return uri.Host;
    }

    /// <summary>
    /// Merges the default fields with the configured ones. When a key appears in both, the
    /// configured value wins: GroupBy keeps source order, and Last picks the later, configured
    /// entry. For example, configuring Machine as "${hostname}" replaces the default
    /// "${machinename}". Keys are compared case-sensitively.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> GetExtraFields(ITargetSettings settings)
    {
        return GetExtraFields()
            .Union(settings.ExtraFields)
            .GroupBy(x => x.Key)
            .Select(x => new KeyValuePair<string, string>(x.Key, x.Last().Value));
    }

    /// <summary>
    /// Default fields, each an NLog layout that is evaluated for every event.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> GetExtraFields()
    {
        yield return new KeyValuePair<string, string>("Logger", "${logger}");
        yield return new KeyValuePair<string, string>("Controller", "${aspnet-mvc-controller}");
        yield return new KeyValuePair<string, string>("Action", "${aspnet-mvc-action}");
        yield return new KeyValuePair<string, string>("Method", "${aspnet-request-method}");
        yield return new KeyValuePair<string, string>("RequestIp", "${aspnet-request-ip}");
        yield return new KeyValuePair<string, string>("UserAgent", "${aspnet-request-useragent}");

        yield return new KeyValuePair<string, string>("ProcessId", "${processid}");
        yield return new KeyValuePair<string, string>("ThreadId", "${threadid}");
        yield return new KeyValuePair<string, string>("Machine", "${machinename}");
    }

    #region Syslog

    /// <summary>
    /// Builds an RFC 3164 syslog target on facility LocalUse4. It sends over TCP or UDP as the
    /// host's scheme decides, and the transport config for the protocol not chosen is left null.
    /// </summary>
    private static Target CreateTarget(SyslogTarget settings)
    {
        if (settings == null)
        {
            return null;
        }
        // Throws here, before anything is built, when the host is not a valid udp or tcp URI.
        var protocol = GetProtocol(settings.Host);

        // TCP uses keep-alive and octet-counting framing, and both transports send to the bare
        // host name and the configured port.
        var target = new NLog.Targets.Syslog.SyslogTarget
        {
            Name = "Syslog",
            MessageCreation = new MessageBuilderConfig()
            {
                Facility = Facility.LocalUse4, 
                Rfc = RfcNumber.Rfc3164,
                Rfc3164 = new Rfc3164Config
                {
                    Hostname = "${machinename}",
                    Tag = "ralriro: "
                }
            },
            MessageSend = new MessageTransmitterConfig
            {
                Protocol = protocol,
                Tcp = protocol != NLog.Targets.Syslog.Settings.ProtocolType.Tcp ? null : (new TcpConfig
                {
                    Server = GetUriWithoutScheme(settings.Host),
                    Port = settings.Port,
                    KeepAlive = new KeepAliveConfig
                    {
                        Enabled = true,
                        Interval = 3
                    },
                    Framing = FramingMethod.OctetCounting
                }),
                Udp = protocol != NLog.Targets.Syslog.Settings.ProtocolType.Udp ? null : (new UdpConfig
                {
                    Server = GetUriWithoutScheme(settings.Host), 
                    Port = settings.Port
                })
            }
        };

        Layout layout;
        switch (settings.LogFormat)
        {
            case SyslogFormat.Json:
                // The JSON layout gets the merged extra fields as its properties.
                var jsonLayout = new Logging.Layouts.JsonWithDefinedPropertiesLayout();
                foreach (var item in GetSyslogExtraFields(settings))
                {
                    jsonLayout.Properties.Add(item);
                }
                layout = jsonLayout;
                break;
            case SyslogFormat.Cef:
                // This renamed target is what AddLogConfig checks to add the CEF rule, and what
                // RemoveLogConfig looks up to remove it.
                target.Name = "SyslogCef";
                layout = new SimpleLayout
                {
                    Text = "${cef-message:text=${message}" +
                           "${onexception:${newline}--- details ${pad:padCharacter=-:padding=68:inner=}${newline}${newline}${exception:format=toString:innerFormat=toString:maxInnerExceptionLevel=10}${newline}${pad:padCharacter=-:padding=80:inner=}}"
                };
                break;
            // Plain and any unlisted format send only the message text.
            case SyslogFormat.Plain:
            default:
                layout = new SimpleLayout
                {
                    Text = "${message}"
                };
                break;
        }

        target.Layout = layout;

        return target;
    }

    private static ProtocolType GetProtocol(string host)
    {
        if (!System.Uri.TryCreate(host, UriKind.Absolute, out var uri))
        {
            throw new ArgumentException("Invalid Uri '" + host + "'");
            
        }

        return uri.Scheme switch
        {
            "udp" => NLog.Targets.Syslog.Settings.ProtocolType.Udp,
            "tcp" => NLog.Targets.Syslog.Settings.ProtocolType.Tcp,
            _ => throw new ArgumentException("Invalid Uri Scheme '" + uri.Scheme + "'")
        };
    }

    /// <summary>
    /// Unlike the Elasticsearch fields, these keep the original case of their names.
    /// </summary>
    private static IEnumerable<StructuredLoggingProperty> GetSyslogExtraFields(SyslogTarget settings)
    {
        return GetExtraFields(settings)
            .Select(x => new StructuredLoggingProperty
            {
                Name = x.Key,
                Layout = new SimpleLayout { Text = x.Value }
            });
    }

    #endregion

}
