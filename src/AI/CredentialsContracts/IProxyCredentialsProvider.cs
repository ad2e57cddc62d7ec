using System.Threading;
using System.Threading.Tasks;
using DataContracts = Messages.DataContracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Moves proxy secrets between proxy settings and the store; no project id is passed.
    /// </summary>
    public interface IProxyCredentialsProvider
    {
        /// <summary>
        /// Read the Proxy Settings.
        /// </summary>
        /// <param name="settings">Proxy Settings.</param>
        /// <returns>Task.</returns>
        Task UnsealCredentialsAsync(DataContracts.ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Read (Soft) the Proxy Settings.
        /// </summary>
        /// <param name="settings">Proxy Settings.</param>
        /// <returns>Task.</returns>
        Task SoftUnsealCredentialsAsync(DataContracts.ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Store the Credentials.
        /// </summary>
        /// <param name="settings">Proxy Settings.</param>
        /// <returns>Task.</returns>
        Task StoreCredentialsAsync(DataContracts.ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Seal the Proxy Settings.
        /// </summary>
        /// <param name="settings">Proxy Settings.</param>
        /// <returns>Task.</returns>
        Task SealCredentialsAsync(DataContracts.ProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepare the Settings for Standalone run.
        /// </summary> 
        /// <param name="settings">Proxy Settings.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task PrepareCredentialsAsync(DataContracts.ProxySettings settings, CancellationToken cancellationToken = default);
    }
}
