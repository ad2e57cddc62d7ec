using System;
using System.Threading;
using System.Threading.Tasks;
using Messages.DataContracts.ScanSettings;

namespace AI.CredentialsContracts.Providers
{
    /// <summary>
    /// Contract for source control credentials. All methods except seal are scoped by project id.
    /// </summary>
    public interface ISourceControlCredentialsProvider
    {
        /// <summary>
        ///     Unseal sensitive values and put it to the given source control settings
        /// </summary>
        /// <param name="settings">
        ///     Source control settings which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(SourceControlSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the settings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        ///     Source control settings which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(SourceControlSettings settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores the sensitive source control values under the given project. Seal takes no
        /// project id, so store is the step that ties the values to a project.
        /// </summary>
        Task StoreCredentialsAsync(SourceControlSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values
        /// </summary>
        /// <param name="settings">
        ///     SourceControl setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(SourceControlSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Prepares credentials and audit models,
        ///     also it will ensure that modification and utilization audit actions will have enough information to
        ///     track
        ///     proper audit requests.
        /// </summary>
        /// <param name="settings">
        ///     SourceControl setting which should be prepared.
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task PrepareCredentialsAsync(SourceControlSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);
    }
}
