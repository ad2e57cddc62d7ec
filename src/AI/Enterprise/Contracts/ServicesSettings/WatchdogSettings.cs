/*
 * Watchdog timing: how often to check and over what time range.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class WatchdogSettings
    {
        public TimeSpan CheckInterval { get; set; }
        public TimeSpan CheckRange { get; set; }
    }
}
