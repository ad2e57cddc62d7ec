/*
 * Contract that exchanges a code for auth tokens and exposes the base URI of the API it calls.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IIntegrationAuthClient
    {
        string ApiUri { get; }
        Task<AuthResultModel> GetTokensAsync(string code,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
