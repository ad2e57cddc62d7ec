/*
 * Declares asynchronous operations on the mail sender credentials in ReportMailSenderParameters,
 * each returning a Task with an optional cancellation token. All operations except sealing also
 * take a project Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Messages.AI2;

namespace AI.CredentialsContracts.Providers
{
    public interface IMailCredentialsProvider
    {
        /// <summary>
        /// Unseal credentials
        /// </summary>
        Task UnsealCredentialsAsync(ReportMailSenderParameters settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes the same arguments as UnsealCredentialsAsync, so a caller can switch between the
        /// two without other changes.
        /// </summary>
        Task SoftUnsealCredentialsAsync(ReportMailSenderParameters settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Store credentials
        /// </summary>
        Task StoreCredentialsAsync(ReportMailSenderParameters settings, Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Seal credentials
        /// </summary>
        Task SealCredentialsAsync(ReportMailSenderParameters settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Like unseal and store, this operation is scoped to a project.
        /// </summary>
        Task PrepareCredentialsAsync(ReportMailSenderParameters settings, Guid projectId, CancellationToken cancellationToken = default);
    }
}
