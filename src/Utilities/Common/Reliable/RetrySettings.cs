using System;

namespace Utilities.Common.Reliable;

/// <summary>
/// How often and how long a failed call is retried: a fixed delay, or one that doubles with each
/// attempt.
/// </summary>
public sealed class RetrySettings
{
    public RetrySettings(TimeSpan delay, int maxRetryCount, bool isExponential)
    {
        Delay = delay;
        MaxRetryCount = maxRetryCount;
        IsExponential = isExponential;
    }

    public TimeSpan Delay { get; }

    public int MaxRetryCount { get; }

    public bool IsExponential { get; }

    /// <summary>
    /// The wait before the given retry (counted from 1).
    /// </summary>
    public TimeSpan CalcSleepDuration(int attempt) =>
        IsExponential ? Delay * Math.Pow(2, Math.Max(attempt - 1, 0)) : Delay;
}
