using System.Threading;
using System.Threading.Tasks;
using Messages.DataContracts.GlobalSettings;

namespace AI.CredentialsContracts.Providers
{
    /// <summary>
    /// Contract for proxy settings credentials. No project id is taken, so the stored values are
    /// identified by the settings alone.
    /// </summary>
    public interface IProxyCredentialsProvider
    {
        /// <summary>
        ///     Unseal sensitive values and put it to the given proxy settings
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the proxy settings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores the sensitive proxy values. Unlike the issue tracker store, it returns no success
        /// flag.
        /// </summary>
        Task StoreCredentialsAsync(ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values
        /// </summary>
        /// <param name="settings">
        ///     Proxy setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(ProxySettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepares proxy credentials before use. It is the proxy counterpart of the other
        /// PrepareCredentialsAsync overloads.
        /// </summary>
        Task PrepareCredentialsAsync(ProxySettings settings, CancellationToken cancellationToken = default);
    }
}
