/*
 * Holds single sign-on timings and whether inactive users get blocked.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;

public class SSOSettings
{
    /// <summary>
    /// This is a static value only: UserInactivateCheckInterval has no initializer and starts at
    /// TimeSpan.Zero.
    /// </summary>
    public static readonly TimeSpan DefaultUserInactivateCheckInterval = TimeSpan.FromDays(1);

    public TimeSpan SessionLifetime { get; set; }

    public TimeSpan UserInactivateInterval { get; set; }

    public bool BlockUsersAfterInactiveIntervalExpires { get; set; }

    public TimeSpan UserInactivateCheckInterval { get; set; }

    public TimeSpan RecordsLoggingInterval { get; set; }
}
