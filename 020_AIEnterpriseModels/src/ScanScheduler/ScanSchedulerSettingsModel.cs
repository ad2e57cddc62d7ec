using System;

namespace AI.Enterprise.Models.ScanScheduler
{
    /// <summary>
    /// The scan scheduler's intervals and lock, as the settings API reads and writes them.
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
