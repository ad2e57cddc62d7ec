/*
 * Configuration source that carries the settings service base address; Build passes the source
 * itself to a new SettingsServiceConfigurationProvider, which reads BaseAddress when it loads.
 */
using AI.Enterprise.Hosting.SettingsServiceAsConfiguration;
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Hosting.SettingServiceAsConfiguration
{
    public class SettingsServiceConfigurationSource : IConfigurationSource
    {
        public string BaseAddress { get; set; }
        public SettingsServiceConfigurationSource(string baseAddress)
        {
            BaseAddress = baseAddress;
        }

        public IConfigurationProvider Build(IConfigurationBuilder builder)
        {
            return new SettingsServiceConfigurationProvider(this);
        }
    }
}
