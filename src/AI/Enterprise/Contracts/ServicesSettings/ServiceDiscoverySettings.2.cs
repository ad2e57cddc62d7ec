/*
 * Holds the service discovery switch, the health check interval and the delay before deregistering
 * a critical service.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings;

public class ServiceDiscoverySettings
{
    public bool Enabled { get; set; }

    public TimeSpan HealthCheckInterval { get; set; }

    public TimeSpan DeregisterCriticalServiceAfter { get; set; }
}
