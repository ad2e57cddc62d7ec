using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.ScanSettings.BlackBox;

namespace AI.CredentialsContracts.Providers
{
    /// <summary>
    /// Single entry point that combines the mail profile, source control, black box, proxy, issue
    /// tracker and project credential contracts. It adds overloads that work on a whole
    /// ScanSettings object.
    /// </summary>
    public interface ICredentialsProvider :
        IMailProfileCredentialsProvider,
        ISourceControlCredentialsProvider,
        IBlackBoxCredentialsProvider,
        IProxyCredentialsProvider,
        IIssueTrackerCredentialsProvider,
        IProjectCredentialsProvider
    {
        /// <summary>
        ///     Unseal sensitive values and put it to the given ScanSettings
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(Messages.DataContracts.ScanSettings.ScanSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the ScanSettings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(Messages.DataContracts.ScanSettings.ScanSettings settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores the sensitive values found in the whole ScanSettings under the given project.
        /// </summary>
        Task StoreCredentialsAsync(Messages.DataContracts.ScanSettings.ScanSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Stores black box authentication credentials under the given project. It takes
        /// BlackBoxAuthentication, which is a different type from the AuthenticationCredentials
        /// used by the black box provider overloads.
        /// </summary>
        Task StoreBlackBoxAuthCredentialsAsync(BlackBoxAuthentication settings, Guid projectId,
            CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Stores black box proxy settings under the given project. It has a distinct name, so the
        /// call is not bound by overload resolution.
        /// </summary>
        Task StoreBlackBoxProxyCredentialsAsync(BlackBoxProxySettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores source control credentials under the given project. It has a distinct name with
        /// the same parameter types as the StoreCredentialsAsync overload inherited from the source
        /// control provider.
        /// </summary>
        Task StoreSourceControlCredentialsAsync(Messages.DataContracts.ScanSettings.SourceControlSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values
        /// </summary>
        /// <param name="settings">
        ///     Scan setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(Messages.DataContracts.ScanSettings.ScanSettings settings,
            CancellationToken cancellationToken = default);
    }
}
