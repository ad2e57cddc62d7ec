/*
 * Holds the watchdog check interval and check range durations.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings;

public class WatchdogSettings
{
    public TimeSpan CheckInterval { get; set; }

    public TimeSpan CheckRange { get; set; }
}
