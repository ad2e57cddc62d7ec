/*
 * Shorthand overloads for IAuditReporter that fix one or both subject types, so callers need not
 * write generic arguments. The first group fixes the source to AuditInitiator and the target to
 * AuditSubject. The second group keeps AuditInitiator as the source but lets the caller choose the
 * target type. Each overload forwards its arguments unchanged to the matching generic reporter
 * method, where validation, enrichment and level filtering take place.
 */
using AI.Enterprise.Audit.Subjects;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.Audit;

public static class AuditReporterExtensions
{
    /// <summary>
    /// A null src or dst is passed on as null. CefAuditReporter then fetches the subject from the
    /// info provider registered for that type.
    /// </summary>
    public static Task LogTraceAsync(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Success) =>
        reporter.LogTraceAsync<AuditInitiator, AuditSubject>(@event, catalog, message, src, dst, outcome);

    public static Task LogDebugAsync(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Success) =>
        reporter.LogDebugAsync<AuditInitiator, AuditSubject>(@event, catalog, message, src, dst, outcome);

    public static Task LogInfoAsync(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Success) =>
        reporter.LogInfoAsync<AuditInitiator, AuditSubject>(@event, catalog, message, src, dst, outcome);

    public static Task LogWarnAsync(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Success) =>
        reporter.LogWarnAsync<AuditInitiator, AuditSubject>(@event, catalog, message, src, dst, outcome);

    /// <summary>
    /// The exception parameter comes before src and dst. Positional callers must pass it, or null,
    /// before the subjects. The default outcome here is Failed instead of Success.
    /// </summary>
    public static Task LogErrorAsync(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Failed) =>
        reporter.LogErrorAsync<AuditInitiator, AuditSubject>(@event, catalog, message, exception, src, dst, outcome);

    /// <summary>
    /// Unlike the LogErrorAsync overloads, the default outcome stays Success even when level is
    /// Error. Callers logging a failure through this method should pass the outcome explicitly.
    /// </summary>
    public static Task LogAsync(
        this IAuditReporter reporter,
        LogLevel level,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        AuditInitiator? src = null,
        AuditSubject? dst = null,
        string outcome = KnownEventOutcome.Success) =>
        reporter.LogAsync<AuditInitiator, AuditSubject>(level, @event, catalog, message, exception, src, dst, outcome);

    /// <summary>
    /// An applicable instance method is preferred over an extension method. This call therefore
    /// binds to the interface's generic method, with TSrc inferred as AuditInitiator and TDst as
    /// given, and does not recurse into this class.
    /// </summary>
    public static Task LogTraceAsync<TDst>(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TDst : class, IAuditSubject =>
        reporter.LogTraceAsync(@event, catalog, message, src, dst, outcome);

    public static Task LogDebugAsync<TDst>(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TDst : class, IAuditSubject =>
        reporter.LogDebugAsync(@event, catalog, message, src, dst, outcome);

    public static Task LogInfoAsync<TDst>(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TDst : class, IAuditSubject =>
        reporter.LogInfoAsync(@event, catalog, message, src, dst, outcome);

    public static Task LogWarnAsync<TDst>(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TDst : class, IAuditSubject =>
        reporter.LogWarnAsync(@event, catalog, message, src, dst, outcome);

    /// <summary>
    /// As in the non-generic error overload, the outcome defaults to Failed and the exception
    /// precedes the subjects.
    /// </summary>
    public static Task LogErrorAsync<TDst>(
        this IAuditReporter reporter,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Failed)
        where TDst : class, IAuditSubject =>
        reporter.LogErrorAsync(@event, catalog, message, exception, src, dst, outcome);

    /// <summary>
    /// The outcome defaults to Success at every level, including Error.
    /// </summary>
    public static Task LogAsync<TDst>(
        this IAuditReporter reporter,
        LogLevel level,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        AuditInitiator? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TDst : class, IAuditSubject =>
        reporter.LogAsync(level, @event, catalog, message, exception, src, dst, outcome);
}
