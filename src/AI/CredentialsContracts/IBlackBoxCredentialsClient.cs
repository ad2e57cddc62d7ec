/*
 * Declares client calls that read and write black-box credentials by Id and ProjectId, and a
 * separate pair of calls for black-box proxy credentials. The plain pair takes a CredentialsType
 * to select the credential kind, while the proxy pair takes none. Reads return the credentials as
 * a string, and updates take an ICredentials object and report success as a bool. Every call
 * accepts an optional cancellation token and InvokeOptions, which default to None.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    public interface IBlackBoxCredentialsClient
    {
        Task<string> GetBlackBoxCredentialsAsync(
            Guid id,
            Guid projectId,
            CredentialsType type,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<bool> UpdateBlackBoxCredentialsAsync(
            Guid id,
            Guid projectId,
            CredentialsType type,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<string> GetBlackBoxProxyCredentialsAsync(
            Guid id,
            Guid projectId,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<bool> UpdateBlackBoxProxyCredentialsAsync(
            Guid id,
            Guid projectId,
            ICredentials credentials,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
