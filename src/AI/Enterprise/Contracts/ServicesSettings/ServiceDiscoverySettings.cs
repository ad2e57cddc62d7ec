/*
 * Service discovery switch, with a health check interval and a delay before critical services are
 * deregistered.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class ServiceDiscoverySettings
    {
        public bool Enabled { get; set; }
        public TimeSpan HealthCheckInterval { get; set; }
        public TimeSpan DeregisterCriticalServiceAfter { get; set; }
    }
}
