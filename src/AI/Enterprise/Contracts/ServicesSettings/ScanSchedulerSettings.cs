/*
 * Scan scheduler timing for agent checks, the inactivity threshold, removal of old inactive agents
 * and queue checks, plus a flag that locks scheduling.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class ScanSchedulerSettings
    {
        public TimeSpan AgentCheckInterval { get; set; }
        public TimeSpan InactiveInterval { get; set; }
        public TimeSpan DeleteOldInactiveAgentsInterval { get; set; }
        public TimeSpan ScanQueueCheckInterval { get; set; }
        public bool SchedulingLocked { get; set; }
    }
}
