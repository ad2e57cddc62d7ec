using System;

namespace AI.Enterprise.Contracts;

/// <summary>
/// Stored in a byte, so at most eight flags fit.
/// </summary>
[Flags]
public enum InvokeOptions : byte
{
    None = 0,

    /// <summary>
    ///     Throw original exception without resolution
    /// </summary>
    SuppressInternalErrorHandler = 0b00000001,

    /// <summary>
    ///     Throw original exception if proxy is required without resolution
    /// </summary>
    SuppressInternalProxyRequiredErrorHandler = 0b00000010,

    /// <summary>
    ///     Throw original exception if first request was unsuccessful
    /// </summary>
    DisableRetry = 0b00000100,

    /// <summary>
    ///     Throw original exception if first request was unsuccessful
    ///     Suppress refresh token retry
    /// </summary>
    DisableAllRetry = 0b00001000
}
