/*
 * Declares one call that reads enterprise license data, with options placed before the
 * cancellation token.
 */
using AI.Enterprise.Models.License;

namespace AI.Enterprise.Contracts.Clients.License
{
    public interface IEnterpriseLicenseApiClient
    {
        Task<EnterpriseLicenseModel> GetLicenseDataAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default);
    }
}
