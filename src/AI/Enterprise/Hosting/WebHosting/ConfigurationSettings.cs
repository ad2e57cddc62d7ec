/*
 * Hosting configuration switches: Consul and caching are on by default; CustomConfigs stays null
 * unless assigned.
 */
using AI.Enterprise.Hosting.Settings;
using System.Collections.Generic;

namespace AI.Enterprise.Hosting.WebHosting
{
    public class ConfigurationSettings
    {
        public bool UseConsul { get; set; } = true;

        public bool UseCache { get; set; } = true;

        public IReadOnlyCollection<CustomConfigurationFile> CustomConfigs { get; set; }
    }
}
