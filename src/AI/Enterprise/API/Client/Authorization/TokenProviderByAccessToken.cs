/*
 * Turns a long-lived access token into JWTs from the authorization service and keeps them fresh.
 * The first refresh signs in with the access token in an Access-Token header. The refresh token it
 * returns is then given to AuthorizationProviderByAccessToken, so later requests, including
 * refreshes, carry it as a bearer token instead. In RefreshTokenAsync one caller appends work to a
 * chained _refreshTask and sets _refreshCounter to 1; every caller waits until the counter drops
 * back to 0. Expiry is judged against the server's clock, and disposal signs out if the current
 * token is still valid, then runs DisposeHandler.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Auth;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Jwt;
using Messages.Exceptions;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Utilities.Common.Extensions;
using Messages;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Provider of tokens by access token
/// 
/// </summary>
public sealed class TokenProviderByAccessToken : ITokenProvider, IAsyncDisposable
{
    private readonly AuthorizationClient _authorizationClient;
    private readonly AuthorizationProviderByAccessToken _authorizationProviderByAccessToken;
    /// <summary>
    /// Sent as scopeType on every login by access token.
    /// </summary>
    private readonly AuthScope _scope = AuthScope.FusAgent | AuthScope.FlusClient | AuthScope.Plugin;
    private readonly ITokenReader _tokenReader;
    private readonly string _accessToken;
    /// <summary>
    /// Set only by LoginAsync; while it is empty, RefreshTokenAsync signs in again instead of
    /// calling the refresh endpoint.
    /// </summary>
    private string _refreshToken;
    /// <summary>
    /// Becomes 1 on the first DisposeAsync through Interlocked.Exchange and is never reset;
    /// RefreshTokenAsync then throws ObjectDisposedException.
    /// </summary>
    private int _disposeCounter;
    /// <summary>
    /// Is 1 while a refresh is scheduled or running and 0 otherwise. Only the caller that swaps it
    /// from 0 to 1 decides what to run. It is reset either in the inner methods' finally blocks or
    /// directly in RefreshTokenAsync.
    /// </summary>
    private int _refreshCounter;
    /// <summary>
    /// Tail of the chain of refresh work; each new step is appended with ContinueWith, so it starts
    /// only after the previous step has finished, whatever its outcome.
    /// </summary>
    private Task _refreshTask;

    public TokenProviderByAccessToken(ITokenReader tokenReader, 
                                      ILogger<TokenProviderByAccessToken> logger, 
                                      IApiConnectParams confProvider)
        : this(tokenReader, logger, confProvider.ApiUrl, confProvider.AccessToken)
    {
    }

    public TokenProviderByAccessToken(ITokenReader tokenReader, 
                                      ILogger      logger, 
                                      string       authServiceUri, 
                                      string       accessToken)
    {
        if (accessToken.IsNullOrWhiteSpace())
        {
            throw new InvalidAccessTokenException("Access token is empty");
        }

        if (authServiceUri.IsNullOrWhiteSpace()
            || !Uri.TryCreate(authServiceUri, UriKind.RelativeOrAbsolute, out var uri)
            || !uri.IsAbsoluteUri || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            throw new InvalidServerUriException("Authorization service Uri is invalid");
        }

        _tokenReader = tokenReader;
        _accessToken = accessToken;
        _authorizationProviderByAccessToken = new AuthorizationProviderByAccessToken(authServiceUri, accessToken);
        // The inner client shares the provider built above, so setting the refresh token on that
        // provider changes the headers of every later call it makes; retry and retry after refresh
        // are both off.
        _authorizationClient = new AuthorizationClient(_authorizationProviderByAccessToken, logger, null, false, false);

        // Starting from a completed task lets the first ContinueWith run its work straight away.
        _refreshTask = Task.CompletedTask;
    }

    /// <inheritdoc />
    public Guid CurrentSubject { get; private set; } = default;

    /// <inheritdoc />
    public string CurrentToken { get; private set; }

    /// <inheritdoc />
    public string RefreshToken { get; private set; }

    /// <inheritdoc />
    public Func<Task>? DisposeHandler { get; set; }

    /// <inheritdoc />
    public Func<Exception, Task>? ErrorHandler
    {
        // Forwarded to the inner AuthorizationClient rather than stored here, as is
        // ProxyRequiredErrorHandler below.
        get => _authorizationClient.ErrorHandler;
        set => _authorizationClient.ErrorHandler = value;
    }

    public Func<Task<bool>>? ProxyRequiredErrorHandler
    {
        get => _authorizationClient.ProxyRequiredErrorHandler;
        set => _authorizationClient.ProxyRequiredErrorHandler = value;
    }

    /// <inheritdoc />
    public async Task<bool> IsValidAsync(CancellationToken cancellationToken)
    {
        // Any failure surfaces as an exception, so this method never returns false.
        await _authorizationClient.VerifyAccessTokenAsync(_accessToken, cancellationToken);
        return true;
    }

    /// <summary>
    /// Refresh tokens
    /// </summary>
    /// <param name="force">Force refresh token</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns></returns>
    /// <exception cref="ObjectDisposedException"></exception>
    public async Task RefreshTokenAsync(bool              force             = false, 
                                        CancellationToken cancellationToken = default)
    {
        if (_disposeCounter != 0)
        {
            throw new ObjectDisposedException(nameof(TokenProviderByAccessToken));
        }

        // Concurrent callers that find the counter already at 1 schedule nothing and go straight
        // to the wait loop below.
        if (Interlocked.Exchange(ref _refreshCounter, 1) == 0)
        {
            var token = CurrentToken;
            // With no current JWT or no refresh token yet, as on the first call, the refresh
            // endpoint cannot be used, so a full login is chained.
            if (token.IsNullOrWhiteSpace() || _refreshToken.IsNullOrWhiteSpace())
            {
                _refreshTask = _refreshTask.ContinueWith(_ => RefreshWithAuthorizeInnerAsync(cancellationToken), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default).Unwrap();
            }
            else
            {
                bool requiredRefresh;
                try
                {
                    // Example: a token whose ValidTo is 10:00, checked at server time 10:05, is
                    // stale, so a refresh is chained; with force true no check is made at all.
                    requiredRefresh = force || !await IsValidTokenAsync(token, cancellationToken);
                }
                catch
                {
                    // Reset before rethrowing; otherwise the counter would stay at 1 and waiting
                    // callers would keep looping.
                    _refreshCounter = 0;
                    throw;
                }
                if (requiredRefresh)
                {
                    _refreshTask = _refreshTask.ContinueWith(_ => RefreshInnerAsync(cancellationToken), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default).Unwrap();
                }
                else
                {
                    // Nothing needs doing, so the tail becomes a completed task and the counter is
                    // cleared so the wait loop ends at once.
                    _refreshTask = Task.CompletedTask;
                    _refreshCounter = 0;
                }
            }
        }

        // Every caller waits here. A fault from a task that a newer chain has since replaced is
        // swallowed and the newer one is awaited; a fault from the current tail propagates. The
        // loop repeats while the counter is still 1, which covers a caller that read _refreshTask
        // before the scheduling caller assigned the new chain.
        do
        {
            var refreshTask = _refreshTask;
            try
            {
                await refreshTask;
            }
            catch when(refreshTask != _refreshTask)
            {

            }
        }
        while(_refreshCounter == 1);
    }

    /// <summary>
    /// Inner refresh token
    /// Use RefreshToken method for refresh AccessToken
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns></returns>
    private async Task RefreshInnerAsync(CancellationToken cancellationToken)
    {
        try
        {
            AuthResultModel result;
            try
            {
                result = await _authorizationClient.RefreshAsync(cancellationToken);
            }
            catch (Exception e) when(e.IsExceptionOfType<SecurityTokenExpiredException, UnauthorizedAccessException>())
            {
                // An expired or unauthorized refresh falls back to a login; passing true makes the
                // provider drop the stale refresh token first, so the login request carries the
                // Access-Token header.
                result = await LoginAsync(cancellationToken, true);
            }

            // A null result leaves the token empty and the subject Guid.Empty, so the next
            // RefreshTokenAsync finds no token and signs in again.
            var token = result?.AccessToken ?? string.Empty;
            UpdateState(token);
        }
        finally
        {
            // Cleared even on failure so waiters can leave their loop; the fault still reaches
            // them through the awaited task.
            _refreshCounter = 0;
        }
    }

    /// <summary>
    /// Inner refresh token with access token authorization
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task RefreshWithAuthorizeInnerAsync(CancellationToken cancellationToken)
    {
        try
        {
            var authModel = await LoginAsync(cancellationToken);
            var token = authModel.AccessToken;
            UpdateState(token);
        }
        finally
        {
            _refreshCounter = 0;
        }
    }

    /// <summary>
    /// Update state (token and subject) with given token
    /// </summary>
    /// <param name="token">Old token or new</param>
    private void UpdateState(string token)
    {
        // An empty token gives Guid.Empty without calling the token reader; the subject is set
        // before CurrentToken is replaced.
        CurrentSubject = !token.IsNullOrWhiteSpace() ? _tokenReader.GetSubject(token) : Guid.Empty;
        CurrentToken = token;
    }

    /// <summary>
    /// Login by access token
    /// </summary>
    /// <returns>Auth result for the scope</returns>
    private async Task<AuthResultModel> LoginAsync(CancellationToken cancellationToken, bool needClearRefreshToken = false)
    {
        if(needClearRefreshToken)
        {
            _authorizationProviderByAccessToken.SetRefreshToken(string.Empty);
        }

        var result = await _authorizationClient.LoginByAccessTokenAsync(_scope, cancellationToken);
        // The returned refresh token is kept locally for the check in RefreshTokenAsync and given
        // to the provider, which from then on sends it as a bearer token.
        _refreshToken = result.RefreshToken;
        _authorizationProviderByAccessToken.SetRefreshToken(_refreshToken);
        return result;
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        // The swap makes the body run once; later calls return immediately.
        if(Interlocked.Exchange(ref _disposeCounter, 1) == 0)
        {
            ErrorHandler = null;
            ProxyRequiredErrorHandler = null;

            var token = CurrentToken;
            try
            {
                // Don't send LogoutAsync if tokens are empty or not valid
                if(await IsValidTokenAsync(token, CancellationToken.None))
                {
                    // Signs out with the current JWT passed as the token for this request.
                    await _authorizationClient.LogoutAsync(token);
                }
            }
            finally
            {
                // Runs even when the server cannot be reached for the logout.
                if(DisposeHandler != null)
                {
                    await DisposeHandler();
                    DisposeHandler = null;
                }
            }
        }
    }

    private async Task<bool> IsValidTokenAsync(string token, CancellationToken cancellationToken)
    {
        // An empty token counts as invalid without a round trip to the server.
        if (token.IsNullOrWhiteSpace())
        {
            return false;
        }

        var currentTime = await _authorizationClient.GetCurrentTimeAsync(cancellationToken);

        // Only the expiry is compared: ReadJwtToken parses the token without validating its
        // signature and throws on a malformed one, and a ValidTo equal to the server time still
        // counts as valid.
        return !token.IsNullOrWhiteSpace() && new JwtSecurityTokenHandler().ReadJwtToken(token).ValidTo >= currentTime;
    }
}
