/*
 * Holds the certificate validity check interval and the expiry notification interval.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.Certificate;

public class CertificateValidCheckSettings
{
    public TimeSpan CheckInterval { get; set; }

    public TimeSpan ExpiredNotificationInterval { get; set; }
}
