/*
 * Scan scheduler timing settings, serialized by MessagePack under integer keys 1 to 5: agent
 * check, inactivity and old-agent cleanup intervals, a queue check interval, and a lock flag.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Contracts
{
    [MessagePackObject]
    public class ScanSchedulerSettings
    {
        #region  Properties 
        [Key(1)]
        public TimeSpan AgentCheckInterval { get; set; }

        [Key(2)]
        public TimeSpan InactiveInterval { get; set; }

        [Key(3)]
        public TimeSpan DeleteOldInactiveAgentsInterval { get; set; }

        [Key(4)]
        public TimeSpan ScanQueueCheckInterval { get; set; }

        [Key(5)]
        public bool SchedulingLocked { get; set; }
        #endregion  Properties 
    }
}
