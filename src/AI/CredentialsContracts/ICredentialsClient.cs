/*
 * Combines seven credentials client interfaces into one and adds reading and writing of the
 * access-token salt. ReadAccessTokensSaltAsync returns the salt as a string.
 * PutAccessTokensSaltAsync stores a given salt and returns whether it succeeded.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;

namespace AI.CredentialsContracts
{
    public interface ICredentialsClient :
        IMailCredentialsClient,
        IReportCredentialsClient,
        ISourceControlCredentialsClient,
        IBlackBoxCredentialsClient,
        IProxyCredentialsClient,
        IIssueTrackerCredentialsClient,
        IProjectCredentialsClient
    {
        Task<string> ReadAccessTokensSaltAsync(
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<bool> PutAccessTokensSaltAsync(
            string salt,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
