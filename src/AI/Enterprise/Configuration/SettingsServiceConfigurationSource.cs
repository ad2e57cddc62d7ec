/*
 * Configuration source that holds the settings service address. Each Build call returns a new
 * provider, which reads BaseAddress when it loads, so a changed address applies to later loads.
 */
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration;

public class SettingsServiceConfigurationSource : IConfigurationSource
{
    public SettingsServiceConfigurationSource(string baseAddress)
    {
        BaseAddress = baseAddress;
    }

    public string BaseAddress { get; set; }

    public IConfigurationProvider Build(IConfigurationBuilder builder)
    {
        return new SettingsServiceConfigurationProvider(this);
    }
}
