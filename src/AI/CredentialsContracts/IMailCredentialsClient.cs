using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Mail credentials are keyed by a record Id within a project.
    /// </summary>
    public interface IMailCredentialsClient
    {
        /// <summary>
        /// Get the Mail Credentials.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="projectId">Project Id.</param>
        /// <returns>Credentials.</returns>
        Task<string> GetMailCredentialsAsync(
            Guid id,
            Guid projectId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update the Mail Credentials.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="projectId">Project Id.</param>
        /// <param name="credentials">Credentials.</param>
        /// <returns>Is Success.</returns>
        Task<bool> UpdateMailCredentialsAsync(
            Guid id,
            Guid projectId,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
