/*
 * Declares the unseal, soft-unseal, store, seal and prepare steps for black-box credentials.
 * Unseal, soft-unseal and seal are each overloaded for the IBlackBoxSettings contract and for the
 * AI2 authentication and proxy settings. Every step except sealing also takes the project Id
 * alongside the settings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AI2 = Messages.AI2;

namespace AI.CredentialsContracts
{
    public interface IBlackBoxCredentialsProvider
    {
        Task UnsealCredentialsAsync(Messages.DataContracts.IBlackBoxSettings settings, Guid projectId, CancellationToken cancellationToken = default);

        Task UnsealCredentialsAsync(AI2.AuthenticationCredentials settings, Guid projectId, CancellationToken cancellationToken = default);

        Task UnsealCredentialsAsync(AI2.BlackBoxProxySettings settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Soft unsealing has the same three overloads and parameters as UnsealCredentialsAsync, so
        /// it can replace it without other changes to the call site.
        /// </summary>
        Task SoftUnsealCredentialsAsync(Messages.DataContracts.IBlackBoxSettings settings, Guid projectId, CancellationToken cancellationToken = default);

        Task SoftUnsealCredentialsAsync(AI2.AuthenticationCredentials settings, Guid projectId, CancellationToken cancellationToken = default);

        Task SoftUnsealCredentialsAsync(AI2.BlackBoxProxySettings settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Storing exists only for the two AI2 types, with no IBlackBoxSettings overload.
        /// </summary>
        Task StoreCredentialsAsync(AI2.AuthenticationCredentials settings, Guid projectId, CancellationToken cancellationToken = default);

        Task StoreCredentialsAsync(AI2.BlackBoxProxySettings settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Sealing is the one step here that takes no project Id, for all three settings types.
        /// </summary>
        Task SealCredentialsAsync(Messages.DataContracts.IBlackBoxSettings settings, CancellationToken cancellationToken = default);

        Task SealCredentialsAsync(AI2.AuthenticationCredentials settings, CancellationToken cancellationToken = default);

        Task SealCredentialsAsync(AI2.BlackBoxProxySettings settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Preparing, like storing, has no IBlackBoxSettings overload, so only AI2 settings can be
        /// prepared through this interface.
        /// </summary>
        Task PrepareCredentialsAsync(AI2.AuthenticationCredentials settings, Guid projectId, CancellationToken cancellationToken = default);

        Task PrepareCredentialsAsync(AI2.BlackBoxProxySettings settings, Guid projectId, CancellationToken cancellationToken = default);
    }
}
