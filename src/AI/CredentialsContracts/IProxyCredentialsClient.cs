using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Proxy credentials are keyed by Id only, with no project.
    /// </summary>
    public interface IProxyCredentialsClient
    {
        /// <summary>
        /// Get the Proxy Credentials.
        /// </summary>
        /// <param name="id">ProxyCredentials Id.</param>
        /// <returns>Credentials.</returns>
        Task<string> GetProxyCredentialsAsync(
            Guid id,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update the Proxy Credentials.
        /// </summary>
        /// <param name="id">ProxyCredentials Id.</param>
        /// <param name="credentials">Credentials.</param>
        /// <returns>Is Success.</returns>
        Task<bool> UpdateProxyCredentialsAsync(
            Guid id,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
