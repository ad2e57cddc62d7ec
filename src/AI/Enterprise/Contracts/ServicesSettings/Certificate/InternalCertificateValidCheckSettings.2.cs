/*
 * Holds the internal certificate's check interval and its invalidate interval.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.Certificate;

public class InternalCertificateValidCheckSettings
{
    public TimeSpan CheckInterval { get; set; }

    public TimeSpan InvalidateInterval { get; set; }
}
