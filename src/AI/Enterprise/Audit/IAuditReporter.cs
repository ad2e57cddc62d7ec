using AI.Enterprise.Audit.Subjects;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.Audit;

/// <summary>
/// Audit sink; the src and dst arguments are optional and are filled from the current context when
/// null.
/// </summary>
public interface IAuditReporter
{
    /// <summary>
    /// Flag indication whether the audit pipe is enabled or not.
    /// </summary>
    bool IsEnabled { get; set; }

    /// <summary>
    /// Write given event in audit log with Trace severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Target subject type.</typeparam>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogTraceAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Write given event in audit log with Debug severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Target subject type.</typeparam>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogDebugAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Write given event in audit log with Info severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Target subject type.</typeparam>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogInfoAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Write given event in audit log with Warn severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Target subject type.</typeparam>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogWarnAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Write given event in audit log with Error severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Target subject type.</typeparam>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="exception">Exception of audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogErrorAsync<TSrc, TDst>(
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Failed)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Write given event in audit log with specified severity level.
    /// </summary>
    /// <typeparam name="TSrc">Source subject type.</typeparam>
    /// <typeparam name="TDst">Destination subject type.</typeparam>
    /// <param name="level">Audit event severity level.</param>
    /// <param name="event">Event to be audited.</param>
    /// <param name="catalog">Message catalog for event message.</param>
    /// <param name="message">Audit message.</param>
    /// <param name="exception">Exception of audit message.</param>
    /// <param name="src">Source of the audit event.</param>
    /// <param name="dst">Destination of the audit event.</param>
    /// <param name="outcome">Audit event outcome - success or failed.</param>
    Task LogAsync<TSrc, TDst>(
        LogLevel level,
        AuditEvent @event,
        string catalog,
        string message,
        Exception? exception = null,
        TSrc? src = null,
        TDst? dst = null,
        string outcome = KnownEventOutcome.Success)
        where TSrc : class, ISubject
        where TDst : class, IAuditSubject;

    /// <summary>
    /// Check whether source info can be automatically acquired.
    /// </summary>
    /// <returns>True if info can be acquired automatically, else otherwise.</returns>
    bool CanEnrichSourceSubjectInfo<T>() where T : class, ISubject;

    /// <summary>
    /// Check whether destination info can be automatically acquired.
    /// </summary>
    /// <returns>True if info can be acquired automatically, else otherwise.</returns>
    bool CanEnrichTargetSubjectInfo<T>() where T : class, IAuditSubject;
}
