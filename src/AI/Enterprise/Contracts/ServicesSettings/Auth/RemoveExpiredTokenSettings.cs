/*
 * Expired token removal settings: a check interval and a day count.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings.Auth
{
    public class RemoveExpiredTokenSettings
    {

        public TimeSpan CheckInterval { get; set; }

        public int DaysCountAfterDelete { get; set; }
    }
}
