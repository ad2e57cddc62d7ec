/*
 * Contract for saving a service's configuration sections to a cache file.
 */
using AI.Enterprise.Configuration.Providers;

namespace AI.Enterprise.Configuration.Cache;

public interface IConfigurationCacheService
{
    void Save(IConfigurator configurator, string fileName, bool onStart = false);
}
