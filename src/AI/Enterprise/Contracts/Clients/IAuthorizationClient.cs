/*
 * Asynchronous authentication contract for logging in with an access token for a given scope,
 * refreshing, verifying, validating and logging out tokens. Every method except RefreshAsync
 * accepts invoke options, which default to None and so set no flag.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Auth;
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IAuthorizationClient
    {
        Task<AuthResultModel> LoginByAccessTokenAsync(
            AuthScope authScope,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<AuthResultModel> RefreshAsync(
            CancellationToken cancellationToken = default);

        Task VerifyAccessTokenAsync(
            string token, 
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task LogoutAsync(
            string authToken, 
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Unlike VerifyAccessTokenAsync, this method returns the outcome as a bool, and its second
        /// token is optional.
        /// </summary>
        Task<bool> ValidateTokenAsync(string token, string? authToken = default, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
