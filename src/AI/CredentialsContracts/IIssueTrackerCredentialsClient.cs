using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Issue tracker credentials are keyed by project id and credential Type, with no separate
    /// record id.
    /// </summary>
    public interface IIssueTrackerCredentialsClient
    {
        /// <summary>
        /// Get the Issue Tracker Credentials.
        /// </summary>
        /// <param name="id">ProjectId.</param>
        /// <param name="type">Credentials Type.</param>
        /// <returns>Credentials</returns>
        Task<string> GetIssueTrackerCredentialsAsync(
            Guid id,
            CredentialsType type,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update the Issue Tracker Credentials.
        /// </summary>
        /// <param name="id">ProjectId.</param>
        /// <param name="type">Credentials Type.</param>
        /// <param name="credentials">Credentials.</param>
        /// <returns>Is Success.</returns>
        Task<bool> UpdateIssueTrackerCredentialsAsync(
            Guid id,
            CredentialsType type,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
