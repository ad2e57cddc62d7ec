using System;

namespace AI.Enterprise.Contracts;

/// <summary>
/// Bit flags stored in a byte: values combine with |, are tested with Contains, and at most eight
/// fit.
/// </summary>
[Flags]
public enum InvokeOptions : byte
{
    None = 0,

    /// <summary>
    /// Suppresses error handling at the MembershipClient level for HttpResponse with StatusCode greater or equal to 500.
    /// </summary>
    SuppressInternalErrorHandler = 1 << 0,

    /// <summary>
    /// Suppresses error handling at the MembershipClient level for internal Proxy Required error.
    /// </summary>
    SuppressInternalProxyRequiredErrorHandler = 1 << 1,

    /// <summary>
    /// Suppresses default retry logic for http request.
    /// </summary>
    DisableRetry = 1 << 2,

    /// <summary>
    /// Suppreses ALL retry logic for http request.
    /// </summary>
    DisableAllRetry = 1 << 3,

    /// <summary>
    /// The names the REST client's base (005) reads for the same four flags.
    /// </summary>
    NoTriggerDisconnectedEvent = SuppressInternalErrorHandler,
    SkipRetryRequiredProxy = SuppressInternalProxyRequiredErrorHandler,
    SkipConnectionRetry = DisableRetry,
    SkipRetries = DisableAllRetry,
}
