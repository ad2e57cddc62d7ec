/*
 * Declares licensing calls: reading a fingerprint, updating and parsing a license string, and
 * reading the current license. Parameters run options, then authToken, then the token;
 * GetLicenseAsync is the only one without authToken.
 */
using AI.Enterprise.Models.License;

namespace AI.Enterprise.Contracts.Clients.License
{
    public interface ILicensingClient
    {
        Task<string> GetFingerprintAsync(InvokeOptions options = InvokeOptions.None, string authToken = null, CancellationToken cancellationToken = default);
        Task UpdateLicenseAsync(string license, InvokeOptions options = InvokeOptions.None, string authToken = null, CancellationToken cancellationToken = default);
        Task<EnterpriseLicenseModel> ParseLicenseAsync(string license, InvokeOptions options = InvokeOptions.None, string authToken = null, CancellationToken cancellationToken = default);
        Task<EnterpriseLicenseModel> GetLicenseAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default);
    }
}
