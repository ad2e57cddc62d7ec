using System.Threading;
using System.Threading.Tasks;
using DataContracts = Messages.DataContracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Moves source control secrets between settings and the store for a project.
    /// </summary>
    public interface ISourceControlCredentialsProvider
    {
        /// <summary>
        /// Read the Source Control Settings.
        /// </summary>
        /// <param name="settings">Source Control Settings.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <returns>Task.</returns>
        Task UnsealCredentialsAsync(DataContracts.SourceControlSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Read (Soft) the Source Control Settings.
        /// </summary>
        /// <param name="settings">Source Control Settings.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <returns>Task.</returns>
        Task SoftUnsealCredentialsAsync(DataContracts.SourceControlSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Store the Settings.
        /// </summary>
        /// <param name="settings">Source Control Settings.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <returns>Task.</returns>
        Task StoreCredentialsAsync(DataContracts.SourceControlSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Seal the Source Control Settings.
        /// </summary>
        /// <param name="settings">Source Control Settings.</param>
        /// <returns>Task.</returns>
        Task SealCredentialsAsync(DataContracts.SourceControlSettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepare the Credentials for Standalone Run.
        /// </summary>
        /// <param name="settings">Source Control Settings.</param>
        /// <param name="projectId">ProjectId.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task PrepareCredentialsAsync(DataContracts.SourceControlSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);
    }
}
