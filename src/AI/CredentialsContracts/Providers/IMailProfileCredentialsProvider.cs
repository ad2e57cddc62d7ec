/*
 * Declares unseal, soft unseal and store operations for mail authentication, each taking a
 * nullable credentials id alongside a required mail profile id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Mailing;

namespace AI.CredentialsContracts.Providers
{
    public interface IMailProfileCredentialsProvider
    {
        Task UnsealCredentialsAsync(MailAuthentication settings,
            Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);

        Task SoftUnsealCredentialsAsync(MailAuthentication settings,
            Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Store alone yields a value, a nullable Guid, so callers must handle null.
        /// </summary>
        Task<Guid?> StoreCredentialsAsync(MailAuthentication settings,
            Guid? credentialsId, Guid mailProfileId, CancellationToken cancellationToken = default);
    }
}
