/*
 * Declares asynchronous token operations: logging in for an AuthScope, refreshing, verifying,
 * validating and logging out. All accept a cancellation token, and every one except RefreshAsync
 * also takes InvokeOptions, whose flags suppress internal error handling or retries.
 */
using System.Threading;
using System.Threading.Tasks;

using AI.Domain.Auth;
using AI.Enterprise.Models.Auth;

namespace AI.Enterprise.Contracts.Clients;

public interface IAuthorizationClient
{
    Task<AuthResultModel> LoginByAccessTokenAsync(AuthScope authScope, CancellationToken cancellationToken = default,
                                                  InvokeOptions options = InvokeOptions.None);

    Task<AuthResultModel> RefreshAsync(CancellationToken cancellationToken = default);

    Task VerifyAccessTokenAsync(
        string token,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    Task LogoutAsync(
        string authToken,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// authToken is optional and defaults to null, while token must be given.
    /// </summary>
    Task<bool> ValidateTokenAsync(string token, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
