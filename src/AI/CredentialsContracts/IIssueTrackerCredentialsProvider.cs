using System.Threading;
using System.Threading.Tasks;
using TrackerContracts = Messages.TrackerContracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Moves issue tracker connection secrets between connection settings and the store; no project
    /// id is passed.
    /// </summary>
    public interface IIssueTrackerCredentialsProvider
    {
        /// <summary>
        /// Unseal the Connection Settings.
        /// </summary>
        /// <param name="settings">Connection Settings.</param>
        /// <returns>Task.</returns>
        Task UnsealCredentialsAsync(
            TrackerContracts.ConnectionSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Unseal the Connection Settings, it ignores any errors.
        /// </summary>
        /// <param name="settings">Connection Settings.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task SoftUnsealCredentialsAsync(
            TrackerContracts.ConnectionSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Store the Connection Settings.
        /// </summary>
        /// <param name="settings">Connection Settings.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Store Result.</returns>
        Task<bool> StoreCredentialsAsync(
            TrackerContracts.ConnectionSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Seal the Connection Settings.
        /// </summary>
        /// <param name="settings">Connection Settings.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task SealCredentialsAsync(
            TrackerContracts.ConnectionSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepare the Settings for Standalone run.
        /// </summary>
        /// <param name="settings">Connection Settings.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task PrepareCredentialsAsync(
            TrackerContracts.ConnectionSettings settings,
            CancellationToken cancellationToken = default);
    }
}
