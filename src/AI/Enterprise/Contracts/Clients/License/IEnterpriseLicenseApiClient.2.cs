using AI.Enterprise.Models.License;

namespace AI.Enterprise.Contracts.Clients.License;

/// <summary>
/// Client for license service.
/// </summary>
public interface IEnterpriseLicenseApiClient
{
    /// <summary>
    /// Get license data.
    /// </summary>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Enterprise license.</returns>
    Task<EnterpriseLicenseModel> GetLicenseDataAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default);
}
