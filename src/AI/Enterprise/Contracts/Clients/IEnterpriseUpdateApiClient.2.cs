/*
 * Declares server version queries: the current version string and whether a product's version is
 * allowed. Here InvokeOptions come before the cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Clients;

public interface IEnterpriseUpdateApiClient
{
    public Task<string> GetCurrentServerVersionAsync(
        InvokeOptions options = InvokeOptions.None,
        CancellationToken cancellationToken = default);

    public Task<bool> IsVersionAllowedAsync(
        string product,
        string version,
        InvokeOptions options = InvokeOptions.None,
        CancellationToken cancellationToken = default);
}
