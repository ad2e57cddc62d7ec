/*
 * Intervals for checking internal certificate validity and for invalidating certificates.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.Certificate
{
    public class InternalCertificateValidCheckSettings
    {
        public TimeSpan CheckInterval { get; set; }
        public TimeSpan InvalidateInterval { get; set; }
    }
}
