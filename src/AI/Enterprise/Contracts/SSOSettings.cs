/*
 * Session and user-inactivity settings for single sign-on; the check interval is left out of JSON,
 * and a one-day default for it is exposed as DefaultUserInactivateCheckInterval.
 */
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Contracts
{
    public class SSOSettings
    {
        #region public properties
        public TimeSpan SessionLifetime { get; set; }

        public TimeSpan UserInactivateInterval { get; set; }

        public bool BlockUsersAfterInactiveIntervalExpires { get; set; }

        [JsonIgnore]
        public TimeSpan UserInactivateCheckInterval { get; set; }
        #endregion public properties

        #region public static readonly
        public static readonly TimeSpan DefaultUserInactivateCheckInterval = TimeSpan.FromDays(1);
        #endregion public static readonly
    }
}
