/*
 * Declares a client that exchanges an authorization code for an OAuth2 access-token model
 * asynchronously and exposes an ApiUri string.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Models.OAuth2;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IOAuth2AuthorizationClient
    {
        string ApiUri { get; }

        Task<OAuth2AccessTokenModel> GetTokensAsync(string code, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
