/*
 * Classifies AuthScope values and maps access scopes to refresh scopes and back.
 * GetRefreshAuthScope turns an access scope into the refresh scope for its refresh token.
 * GetAccessTokenScopeTypeByRefreshScope goes the other way. The two are not exact inverses,
 * because AccessTokenRefresh and LongTermApiClientRefresh both map back to BearerToken. Inputs
 * that are not in a table give AuthScope.None in both directions rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Extensions;

public static class AuthScopeExtensions
{
    private static readonly IEnumerable<AuthScope> _allowedScopesForLoginByUserPassword
        = new HashSet<AuthScope>
        {
            AuthScope.BearerToken,
            AuthScope.Swagger
        };

    private static readonly IEnumerable<AuthScope> _refreshScopes = new HashSet<AuthScope>
    {
        AuthScope.SingleAccessTokenRefresh,
        AuthScope.AccessTokenRefresh,
        AuthScope.LongTermApiClientRefresh,
        AuthScope.SwaggerRefresh,
    };
    
    private static readonly Dictionary<AuthScope, AuthScope> _refreshToAccessToken = new ()
    {
        [AuthScope.LongTermApiClientRefresh] = AuthScope.BearerToken,
        [AuthScope.AccessTokenRefresh] = AuthScope.BearerToken,
        [AuthScope.SingleAccessTokenRefresh] = AuthScope.AccessToken,
        [AuthScope.SwaggerRefresh] = AuthScope.Swagger
    };

    private static readonly IEnumerable<AuthScope> _scopesToCheckUsersPermissions
        = new HashSet<AuthScope>
        {
            AuthScope.BearerToken,
            AuthScope.Internal,
            AuthScope.Swagger,
        };

    public static bool IsAccessToken(this AuthScope scope) =>
        scope == AuthScope.AccessToken;
    
    /// <summary>
    /// Internal passes this check even though it is not allowed for login by user and password.
    /// </summary>
    public static bool AllowedToCheckUserPermissions(this AuthScope scope) =>
        _scopesToCheckUsersPermissions.Contains(scope);
    
    public static bool IsInternal(this AuthScope scope) =>
        scope == AuthScope.Internal;

    /// <summary>
    /// isLongRefresh only affects BearerToken: true gives LongTermApiClientRefresh, false gives
    /// AccessTokenRefresh. Scopes such as Internal or None have no refresh counterpart and give
    /// None.
    /// </summary>
    public static AuthScope GetRefreshAuthScope(this AuthScope scope, bool isLongRefresh = false)
    {
        return scope switch
        {
            AuthScope.BearerToken => isLongRefresh ? AuthScope.LongTermApiClientRefresh : AuthScope.AccessTokenRefresh,
            AuthScope.AccessToken => AuthScope.SingleAccessTokenRefresh,
            AuthScope.Swagger => AuthScope.SwaggerRefresh,
            _ => AuthScope.None
        };
    }

    public static AuthScope GetAccessTokenScopeTypeByRefreshScope(this AuthScope refreshScope)
    {
       // Scopes missing from the table give None, including access scopes passed by mistake.
       return _refreshToAccessToken.GetValueOrDefault(refreshScope, AuthScope.None);
    }

    public static bool IsAllowedForLoginByUserPassword(this AuthScope scope) =>
        _allowedScopesForLoginByUserPassword.Contains(scope);

    public static bool IsRefreshScope(this AuthScope scope) =>
        _refreshScopes.Contains(scope);
}
