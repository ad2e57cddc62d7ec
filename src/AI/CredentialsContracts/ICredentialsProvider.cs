/*
 * Gathers six credentials provider interfaces into one and adds unseal, soft-unseal, store and
 * seal overloads for IScanSettings. As in the other providers, sealing takes no project Id. No
 * prepare overload exists for scan settings.
 */
using System.Threading;
using System.Threading.Tasks;
using AI2 = Messages.AI2;
using DataContracts = Messages.DataContracts;

namespace AI.CredentialsContracts
{
    public interface ICredentialsProvider :
        IMailCredentialsProvider,
        ISourceControlCredentialsProvider,
        IBlackBoxCredentialsProvider,
        IProxyCredentialsProvider,
        IIssueTrackerCredentialsProvider,
        IProjectCredentialsProvider
    {
        Task UnsealCredentialsAsync(DataContracts.IScanSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);

        Task SoftUnsealCredentialsAsync(DataContracts.IScanSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Store returns a plain Task here, while the issue tracker provider's store returns
        /// Task&lt;bool&gt;.
        /// </summary>
        Task StoreCredentialsAsync(DataContracts.IScanSettings settings, System.Guid projectId, CancellationToken cancellationToken = default);
        
        Task SealCredentialsAsync(DataContracts.IScanSettings settings, CancellationToken cancellationToken = default);
    }
}
