using System;

namespace AI.Enterprise.Models.ScanScheduler
{
    /// <summary>
    /// API form of the scan scheduler's settings (<c>ScanSchedulerSettings</c>).
    /// </summary>
    public class ScanSchedulerSettingsModel
    {
        public TimeSpan AgentCheckInterval { get; set; }

        public TimeSpan InactiveInterval { get; set; }

        public TimeSpan DeleteOldInactiveAgentsInterval { get; set; }

        public TimeSpan ScanQueueCheckInterval { get; set; }

        public bool SchedulingLocked { get; set; }
    }
}
