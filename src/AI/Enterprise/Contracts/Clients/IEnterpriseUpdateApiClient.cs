/*
 * Contract that reads the server's current version as a string and asks whether a product version
 * is allowed. Here, the options come before the cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IEnterpriseUpdateApiClient
    {
        Task<string> GetCurrentServerVersionAsync(
            InvokeOptions options = InvokeOptions.None,
            CancellationToken cancellationToken = default);

        Task<bool> IsVersionAllowedAsync(
            string product,
            string version,
            InvokeOptions options = InvokeOptions.None,
            CancellationToken cancellationToken = default);
    }
}
