/*
 * Declares an asynchronous, cancellable contract over mail authentication settings, each call
 * keyed by an optional credentials id plus the mail profile id.
 */
using AI.Mailing.Contracts;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.CredentialsContracts
{
    public interface IMailProfileCredentialsProvider
    {
        /// <summary>
        /// The two unseal calls return no value.
        /// </summary>
        Task UnsealCredentialsAsync(MailAuthentication settings, Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);
        Task SoftUnsealCredentialsAsync(MailAuthentication settings, Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);
        /// <summary>
        /// The returned nullable id fits the credentialsId parameter that the unseal calls take.
        /// </summary>
        Task<Guid?> StoreCredentialsAsync(MailAuthentication settings, Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);
    }
}
