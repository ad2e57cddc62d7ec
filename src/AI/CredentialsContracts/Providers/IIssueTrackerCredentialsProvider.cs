using System.Threading;
using System.Threading.Tasks;
using AI.Domain.IssueTracker;

namespace AI.CredentialsContracts.Providers
{
    /// <summary>
    /// Contract for issue tracker connection credentials. None of its methods take a project id, so
    /// the credentials are identified by the connection settings alone.
    /// </summary>
    public interface IIssueTrackerCredentialsProvider
    {
        /// <summary>
        ///     Unseal sensitive values and put it to the settings
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(ConnectionSettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the settings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(ConnectionSettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        ///     Store the sensitive values
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="cancellationToken"></param>
        Task<bool> StoreCredentialsAsync(ConnectionSettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values
        /// </summary>
        /// <param name="settings">
        ///     IssueTracker connection setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(ConnectionSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepares the connection settings' credentials before use. Like the other methods here,
        /// it takes no project id.
        /// </summary>
        Task PrepareCredentialsAsync(ConnectionSettings settings, CancellationToken cancellationToken = default);
    }
}
