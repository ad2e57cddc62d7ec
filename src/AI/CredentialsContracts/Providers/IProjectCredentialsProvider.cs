/*
 * Declares a single cancellable asynchronous delete operation for project credentials, keyed by
 * project id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.CredentialsContracts.Providers
{
    public interface IProjectCredentialsProvider
    {
        Task DeleteProjectCredentialsAsync(Guid projectId,
            CancellationToken cancellationToken = default);
    }
}
