using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Removes every stored credential belonging to one project.
    /// </summary>
    public interface IProjectCredentialsClient
    {
        /// <summary>
        /// Delete the Project Credentials.
        /// </summary>
        /// <param name="projectId">Project Id.</param>
        /// <returns>Is Success.</returns>
        Task<bool> DeleteProjectCredentialsAsync(
            Guid projectId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
