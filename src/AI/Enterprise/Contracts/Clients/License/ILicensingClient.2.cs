using AI.Enterprise.Models.License;

namespace AI.Enterprise.Contracts.Clients.License;

/// <summary>
/// Client for licensing service.
/// </summary>
public interface ILicensingClient
{
    /// <summary>
    /// Get enterprise model fingerprint.
    /// </summary>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Fingerprint.</returns>
    Task<string> GetFingerprintAsync(InvokeOptions options = InvokeOptions.None, string? authToken = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Update enterprise license.
    /// </summary>
    /// <param name="license">New license content.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task UpdateLicenseAsync(string license, InvokeOptions options = InvokeOptions.None, string? authToken = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Parse license.
    /// </summary>
    /// <param name="license">License content.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Parsed enterprise license.</returns>
    Task<EnterpriseLicenseModel> ParseLicenseAsync(string license, InvokeOptions options = InvokeOptions.None, string? authToken = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Get enterprise license.
    /// </summary>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Enterprise license.</returns>
    Task<EnterpriseLicenseModel> GetLicenseAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default);
}
