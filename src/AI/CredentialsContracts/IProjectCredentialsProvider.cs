using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Removes every stored credential belonging to one project; unlike the client, returns no
    /// result.
    /// </summary>
    public interface IProjectCredentialsProvider
    {
        /// <summary>
        /// Delete the Project Credentials.
        /// </summary>
        /// <param name="projectId">Project Id.</param>
        /// <returns>Task.</returns>
        Task DeleteProjectCredentialsAsync(Guid projectId, CancellationToken cancellationToken = default);
    }
}
