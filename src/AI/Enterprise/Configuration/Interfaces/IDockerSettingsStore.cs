/*
 * Provides Docker settings through both an asynchronous and a synchronous getter.
 */
using System.Threading.Tasks;
using AI.Enterprise.Contracts.ServicesSettings;

namespace AI.Enterprise.Configuration.Interfaces;

public interface IDockerSettingsStore
{
    Task<DockerSettings> GetSettingsAsync();

    DockerSettings GetSettings();
}
