using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Source control credentials are keyed by Id, project id and Type.
    /// </summary>
    public interface ISourceControlCredentialsClient
    {
        /// <summary>
        /// Get the Source Control Credentials.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="projectId">Project Id.</param>
        /// <param name="type">Credentials Type.</param>
        /// <returns>Credentials.</returns>
        Task<string> GetSourceControlCredentialsAsync(
            Guid id,
            Guid projectId,
            CredentialsType type,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update the Source Control Credentials.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="projectId">Project Id.</param>
        /// <param name="type">Credentials Type.</param>
        /// <param name="credentials">Credentials.</param>
        /// <returns>Is Success.</returns>
        Task<bool> UpdateSourceControlCredentialsAsync(
            Guid id,
            Guid projectId,
            CredentialsType type,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
