using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.ScanSettings.BlackBox;

namespace AI.CredentialsContracts.Providers
{
    /// <summary>
    /// Contract for sealing, unsealing, storing and preparing credentials held in black box scan
    /// settings, authentication credentials and black box proxy settings. Unseal and store calls
    /// take the project id, while seal calls take only the settings.
    /// </summary>
    public interface IBlackBoxCredentialsProvider
    {
        /// <summary>
        ///     Unseal sensitive values and put it to the given settings
        /// </summary>
        /// <param name="settings">
        ///     Black box scanner which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);


        /// <summary>
        ///     Unseal sensitive values and put it to the given settings
        ///     Black box scanner which should be prepared to start scanning
        /// </summary>
        /// <param name="settings">
        ///     Black box scanner which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(AuthenticationCredentials settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Unseal sensitive values and put it to the given settings proxy
        ///     Black box scanner which should be prepared to start scanning
        /// </summary>
        /// <param name="settings">
        ///     Black box scanner which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task UnsealCredentialsAsync(BlackBoxProxySettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the settings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings settings, Guid projectId,
            CancellationToken cancellationToken = default);


        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the settings was unsealed already,
        ///     it will just proceed with the process.
        ///
        /// </summary>
        /// <param name="settings">
        ///     Black box scanner which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(AuthenticationCredentials settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Soft unseal sensitive values, it will not fail on nulls
        ///     and will not check if the settings was unsealed already,
        ///     it will just proceed with the process.
        /// </summary>
        /// <param name="settings">
        ///     Black box proxy scanner which should be prepared to start scanning
        /// </param>
        /// <param name="projectId"></param>
        /// <param name="cancellationToken"></param>
        Task SoftUnsealCredentialsAsync(BlackBoxProxySettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores the sensitive values of the authentication credentials under the given project.
        /// Unlike the seal methods, this one is scoped by project id.
        /// </summary>
        Task StoreCredentialsAsync(AuthenticationCredentials settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Stores the sensitive values of the black box proxy settings under the given project. It
        /// mirrors the authentication credentials overload.
        /// </summary>
        Task StoreCredentialsAsync(BlackBoxProxySettings settings, Guid projectId,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values.
        /// </summary>
        /// <param name="settings">
        ///     BlackBox setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values.
        /// </summary>
        /// <param name="settings">
        ///     BlackBox setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(AuthenticationCredentials settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        ///     Seal sensitive values.
        /// </summary>
        /// <param name="settings">
        ///     BlackBox proxy setting which should be sealed.
        /// </param>
        /// <param name="cancellationToken"></param>
        Task SealCredentialsAsync(BlackBoxProxySettings settings,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepares the authentication credentials for the given project. It sits alongside unseal
        /// and store, but the contract does not say how its effect differs from theirs.
        /// </summary>
        Task PrepareCredentialsAsync(AuthenticationCredentials settings, Guid projectId,
            CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Prepares the black box proxy settings for the given project. It is the proxy counterpart
        /// of the authentication credentials overload.
        /// </summary>
        Task PrepareCredentialsAsync(BlackBoxProxySettings settings, Guid projectId,
            CancellationToken cancellationToken = default);
    }
}
