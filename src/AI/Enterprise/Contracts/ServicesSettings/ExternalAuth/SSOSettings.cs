/*
 * Single sign-on session lifetime and user inactivity settings, including whether inactive users
 * are blocked.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class SSOSettings
    {
        public TimeSpan SessionLifetime { get; set; }

        public TimeSpan UserInactivateInterval { get; set; }

        public bool BlockUsersAfterInactiveIntervalExpires { get; set; }

        /// <summary>
        /// Static one-day interval; the settable check interval below does not take it as an
        /// initial value.
        /// </summary>
        public static readonly TimeSpan DefaultUserInactivateCheckInterval = TimeSpan.FromDays(1);
        public TimeSpan UserInactivateCheckInterval { get; set; }

        public TimeSpan RecordsLoggingInterval { get; set; }
    }
}
