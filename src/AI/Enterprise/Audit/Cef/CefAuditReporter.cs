/*
 * Writes audit events through a logger named SyslogCef. Each level-specific method funnels into
 * LogAsync, which takes these steps in order. It checks the on/off switch and the logger level,
 * then validates the arguments. It resolves any missing source and target subjects through
 * providers from the factory and enriches them if needed. Finally it merges their non-empty fields
 * with the catalog and outcome into one key/value map. Failures after validation are written to
 * the class's own logger instead of being thrown.
 */
using AI.Domain.Logging.Cef;
using AI.Enterprise.Audit.Subjects;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Audit.Cef;

public class CefAuditReporter : IAuditReporter
{
    private readonly ILogger _logger;
    private readonly ILogger<CefAuditReporter> _defaultLogger;
    private readonly IAuditInfoProviderFactory _infoProviderFactory;

    public CefAuditReporter(
        ILoggerFactory loggerFactory,
        IAuditInfoProviderFactory infoProviderFactory)
    {
        _logger = loggerFactory.CreateLogger("SyslogCef");
        _defaultLogger = loggerFactory.CreateLogger<CefAuditReporter>();
        _infoProviderFactory = infoProviderFactory;
    }

    /// <summary>
    /// Starts as false, so nothing is written until a caller sets it to true.
    /// </summary>
    public bool IsEnabled { get; set; }

    public Task LogTraceAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject =>
        LogAsync(LogLevel.Trace, @event, catalog, message, null, src, dst, outcome);

    public Task LogDebugAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject =>
        LogAsync(LogLevel.Debug, @event, catalog, message, null, src, dst, outcome);

    public Task LogInfoAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject =>
        LogAsync(LogLevel.Information, @event, catalog, message, null, src, dst, outcome);

    public Task LogWarnAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject =>
        LogAsync(LogLevel.Warning, @event, catalog, message, null, src, dst, outcome);

    public Task LogErrorAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Failed)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject =>
        LogAsync(LogLevel.Error, @event, catalog, message, exception, src, dst, outcome);

    public async Task LogAsync<TSrc, TDst>(
        LogLevel level,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject
    {
        // These checks run before argument validation, so invalid arguments go unnoticed while
        // auditing is off or the level is filtered out.
        if (!IsEnabled || !_logger.IsEnabled(level))
            return;

        if (@event.Class.IsNullOrEmpty() || @event.Name.IsNullOrEmpty())
            throw new ArgumentException("Class or name of audit event not defined", nameof(@event));

        if (catalog.IsNullOrEmpty())
            throw new ArgumentException("Invalid parameter", nameof(catalog));

        if (message.IsNullOrEmpty())
            throw new ArgumentException("Invalid parameter", nameof(message));

        if (outcome.IsNullOrEmpty())
            throw new ArgumentException("Invalid parameter", nameof(outcome));

        try
        {
            // Throws for an unregistered subject type. The catch below turns that, and any failure
            // from a provider, into an error log entry.
            var srcInfoProvider = _infoProviderFactory.GetSourceSubjectInfoProvider<TSrc>();
            // A subject is fetched from context only when the caller passed none. An already
            // enriched subject skips the enrichment call.
            src ??= await srcInfoProvider.GetSubjectInfoFromContextAsync();
            if (!src.Enriched)
                await srcInfoProvider.EnrichSubjectInfoAsync(src);

            var dstInfoProvider = _infoProviderFactory.GetTargetSubjectInfoProvider<TDst>();
            dst ??= await dstInfoProvider.GetSubjectInfoFromContextAsync();
            if (!dst.Enriched)
                await dstInfoProvider.EnrichSubjectInfoAsync(dst);

            // A target without an object value is rejected. Both AuditSubject and AuditUser keep
            // this value under the obj key.
            if (dst.Object.IsNullOrEmpty())
                throw new InvalidOperationException("Audit object not defined");

            // Entries with null or empty values are dropped. Target entries are merged with Add,
            // so a key present in both subjects throws, and a failure is logged instead of the
            // event.
            var data = new Dictionary<string, string>(src.Where(x => !x.Value.IsNullOrEmpty()));

            foreach (var item in dst)
            {
                if (!item.Value.IsNullOrEmpty())
                {
                    data.Add(item.Key, item.Value);
                }
            }

            // The same Add rule applies here, so a subject carrying a cat or outcome key causes a
            // failure entry instead of the event.
            data.Add("cat", catalog);
            data.Add("outcome", outcome);

            _logger.CefLog(level, message, exception, @event.Class, @event.Name, data);
        }
        catch (Exception ex)
        {
            // Exceptions raised inside the try are not rethrown, so a failed audit write does not
            // interrupt the calling operation.
            _defaultLogger.LogError(
                ex,
                "Failed to log audit event '{}' with name '{}' from catalog '{}'. Audit message: {}",
                @event.Class,
                @event.Name,
                catalog,
                message.IsNullOrEmpty() ? exception?.Message : message);
        }
    }

    /// <summary>
    /// Throws InvalidOperationException for a type with no registered provider. Unlike in LogAsync,
    /// nothing here catches it.
    /// </summary>
    public bool CanEnrichSourceSubjectInfo<T>() where T : class, ISubject
    {
        return _infoProviderFactory.GetSourceSubjectInfoProvider<T>().CanEnrichSubjectInfoFromCurrentContext();
    }

    public bool CanEnrichTargetSubjectInfo<T>() where T : class, IAuditSubject
    {
        return _infoProviderFactory.GetTargetSubjectInfoProvider<T>().CanEnrichSubjectInfoFromCurrentContext();
    }
}
