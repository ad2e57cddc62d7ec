/*
 * Declares an API address and the exchange of a code for an AuthResultModel, with optional
 * cancellation and InvokeOptions.
 */
using System.Threading;
using System.Threading.Tasks;

using AI.Enterprise.Models.Auth;

namespace AI.Enterprise.Contracts.Clients;

public interface IIntegrationAuthClient
{
    string ApiUri { get; }

    Task<AuthResultModel> GetTokensAsync(string code, CancellationToken cancellationToken = default,
                                         InvokeOptions options = InvokeOptions.None);
}
