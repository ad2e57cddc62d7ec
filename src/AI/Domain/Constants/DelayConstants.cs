/*
 * Holds fixed TimeSpan intervals, from one second up to one day, for periodic checks and retries;
 * each is static readonly because TimeSpan cannot be const, so each is set once when the type
 * initializes.
 */
using System;

namespace AI.Domain.Constants
{
    public static class DelayConstants
    {
        /// <summary>
        /// TimeSpan.FromDays(1) equals 24 hours, or 86,400 seconds.
        /// </summary>
        public static readonly TimeSpan DefaultCveFeedCheckInterval = TimeSpan.FromDays(1);
        public static readonly TimeSpan DefaultValidCertificateCheckInterval = TimeSpan.FromDays(1);
        public static readonly TimeSpan DefaultRemoveExpiredTokenCheckInterval = TimeSpan.FromDays(1);
        public static readonly TimeSpan DefaultAgentCheckInterval = TimeSpan.FromHours(1);
        public static readonly TimeSpan DefaultFusCheckUpdateInterval = TimeSpan.FromHours(1);
        public static readonly TimeSpan DefaultScanQueueCheckInterval = TimeSpan.FromMinutes(10);
        public static readonly TimeSpan DefaultWatchDogCheckInterval = TimeSpan.FromSeconds(30);
        /// <summary>
        /// One second is the shortest value here; a loop waiting this long between runs would run
        /// 86,400 times a day.
        /// </summary>
        public static readonly TimeSpan DefaultQueueTaskCheckInterval = TimeSpan.FromSeconds(1);
        public static readonly TimeSpan DefaultSchedulerStartWorkRetryOnErrorInterval = TimeSpan.FromMinutes(1);
        public static readonly TimeSpan DefaultSchedulerSetAgentAliveInterval = TimeSpan.FromMinutes(1);
        public static readonly TimeSpan DefaultSchedulerSearchNewTaskInterval = TimeSpan.FromSeconds(30);
    }
}
