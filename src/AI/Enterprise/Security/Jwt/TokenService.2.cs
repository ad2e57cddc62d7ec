/*
 * Issues, tracks and revokes tokens, using an in-memory cache as its only store. Access tokens
 * made by Create are recorded per subject so they can be revoked in bulk. Refresh tokens are
 * recorded per subject as a map from each refresh token to the access token issued with it.
 * Revoked tokens go into one shared set, which ValidateToken checks. Refreshing issues a new
 * access token, revokes the access token previously paired with the refresh token, and repoints
 * the pairing to the new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using AI.Domain.Auth;
using AI.Domain.AccessToken.Enums;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt;

public class TokenService : ITokenService
{
    private const string RevokedCacheEntryName = "revokedTokens";
    private const string RefreshCacheEntryName = "refreshToken";
    private const string AccessTokensCacheEntryName = "accessToken";
    /// <summary>
    /// Each collection is stored with an expiry measured from when it is first put in the cache,
    /// not from each addition. For example, the whole revoked set is dropped one day after it was
    /// created.
    /// </summary>
    private const byte CacheExpiredDays = 1;

    private readonly ITokenBuilder _tokenBuilder;
    private readonly IMemoryCache _memoryCache;
    private readonly ITokenReader _tokenReader;

    /// <summary>
    /// Scopes for which CreateInternal accepts an empty Guid subject.
    /// </summary>
    private readonly IEnumerable<AuthScope> _scopesWithoutSubject;

    private readonly object _accessTokensLock;
    private readonly object _refreshTokensLock;
    private readonly object _revokedTokensLock = new object();

    public string Create(Guid subject, AuthScope scope, IDictionary<string, string> additionalClaims = null)
    {
        // AccessToken scope must go through CreateByAccessToken, which also adds the access-scopes
        // claim.
        if (scope == AuthScope.AccessToken)
        {
            throw new InvalidOperationException();
        }
        
        var claims = new List<Claim>();
        var accessToken = CreateInternal(claims, subject, scope, additionalClaims).GetToken(subject, claims, scope);

        var cacheKey = GetAccessTokenCacheKey(subject);

        // The cache holds the set object itself, so Adds through this variable update the cached
        // value without another Set.
        if (!_memoryCache.TryGetValue(cacheKey, out HashSet<string> accessTokens))
        {
            _memoryCache.CreateEntry(cacheKey);
            accessTokens = new HashSet<string>();
            _memoryCache.Set(cacheKey, accessTokens, TimeSpan.FromDays(CacheExpiredDays));
        }
        
        lock (_accessTokensLock)
        {
            accessTokens.Add(accessToken);
        }

        return accessToken;
    }
    
    public string CreateByAccessToken(
        Guid subject,
        AuthScope scope,
        AccessTokenScopeType accessScopes,
        IDictionary<string, string> additionalClaims = null)
    {
        if (scope != AuthScope.AccessToken)
        {
            throw new InvalidOperationException("Unknown scope type");
        }
        
        var claims = new List<Claim>();
        var builder = CreateInternal(claims, subject, scope, additionalClaims);
        // Tokens made here are not added to the per-subject access-token set, so RevokeBySubjects
        // does not find them.
        var accessToken = builder.BuildAccessTokenScopes(claims, accessScopes).GetToken(subject, claims, scope);

        return accessToken;
    }

    public string CreateRefreshToken(Guid subject, AuthScope scope, string accessToken, 
                                     IDictionary<string, string> additionalClaims = null)
    {
        var claims = new List<Claim>();
        var refreshToken = CreateInternal(claims, subject, scope, additionalClaims).GetToken(subject, claims, scope);

        var cacheKey = GetRefreshCacheKey(subject);

        lock (_refreshTokensLock)
        {
            if (!_memoryCache.TryGetValue(cacheKey, out Dictionary<string, string> storedValue))
            {
                _memoryCache.CreateEntry(cacheKey);
                storedValue = new Dictionary<string, string>();
                _memoryCache.Set(cacheKey, storedValue, TimeSpan.FromDays(CacheExpiredDays));
            }

            // The refresh token is keyed to the access token it was issued alongside. TryAdd keeps
            // the first pairing if the same refresh token string appears again.
            storedValue.TryAdd(refreshToken, accessToken);
        }
        
        return refreshToken;
    }

    public string CreateInternalToken(Guid subject)
    {
        var claims = new List<Claim>();
        var scope = AuthScope.Internal;
        // Internal tokens skip the subject check and additional claims, and they are not cached,
        // so neither refresh nor bulk revocation reaches them.
        return _tokenBuilder.BuildScope(claims, scope).GetToken(subject, claims, scope);
    }

    public void Invalidate(string token)
    {
         // Passing true also drops every refresh token paired with this access token.
         InvalidateInternal(token, true);
    }

    /// <summary>
    /// Checks the revoked set first and then requires a parseable AuthScope claim. A missing claim
    /// throws from the reader, and an unknown name yields None, which is rejected here. Signature
    /// and expiry are not checked.
    /// </summary>
    public void ValidateToken(string token)
    {
        lock (_revokedTokensLock)
        {
            _memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string> storedValue);

            if (storedValue != null && storedValue.Contains(token))
            {
                throw new UnauthorizedAccessException("Token was revoked");
            }
        }

        if (_tokenReader.GetAuthScope(token) == AuthScope.None)
        {
            throw new SecurityTokenValidationException("TokenInvalid");
        }
    }

    /// <summary>
    /// Any exception becomes false, including a parse failure on a malformed token.
    /// </summary>
    public bool ValidateTokenSilent(string token)
    {
        try
        {
            ValidateToken(token);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// A refresh token passes only while it is still a key in its subject's map. Invalidating its
    /// paired access token or expiry of the cache entry removes it.
    /// </summary>
    public void ValidateRefreshToken(Guid subject, string token)
    {
        var cacheKey = GetRefreshCacheKey(subject);

        lock (_refreshTokensLock)
        {
            if (_memoryCache.TryGetValue(cacheKey, out Dictionary<string, string> storedValue)
             && storedValue.ContainsKey(token))
            {
                return;
            }
        }

        throw new UnauthorizedAccessException("Token was revoked");
    }

    public string Refresh(Guid subject, AuthScope scope, string refreshToken,
                          IDictionary<string, string> additionalClaims = null)
    {
        // The new access token is created and cached before the refresh token is looked up. If
        // refreshToken is unknown, RefreshInternal leaves everything as it is and the new token is
        // still returned.
        string token = Create(subject, scope, additionalClaims);

        return RefreshInternal(token, subject, refreshToken);
    }

    public string RefreshByAccessToken(
        Guid subject,
        AuthScope scope,
        string refreshToken,
        AccessTokenScopeType accessScopes,
        IDictionary<string, string> additionalClaims = null)
    {
        string token = CreateByAccessToken(subject, scope, accessScopes, additionalClaims);

        return RefreshInternal(token, subject, refreshToken);
    }

    private ITokenBuilder CreateInternal(List<Claim> claims, Guid subject, AuthScope scope,
                                         IDictionary<string, string> additionalClaims = null)
    {
        // For example, Guid.Empty with BearerToken throws unless BearerToken is listed in
        // _scopesWithoutSubject.
        if (subject == Guid.Empty && !_scopesWithoutSubject.Contains(scope))
        {
            throw new UnauthorizedAccessException();
        }

        return _tokenBuilder.BuildScope(claims, scope).BuildAdditionalClaims(claims, additionalClaims);
    }

    private string GetRefreshCacheKey(Guid subject)
    {
        return $"{RefreshCacheEntryName}_{subject}";
    }

    private string GetAccessTokenCacheKey(Guid subject)
    {
        return $"{AccessTokensCacheEntryName}_{subject}";
    }

    private void InvalidateInternal(string token, bool removeRefreshTokens = false)
    {
        // The subject is read first, so a token without a Guid sub claim throws before anything is
        // revoked.
        var subject = _tokenReader.GetSubject(token);

        lock (_revokedTokensLock)
        {
            var revokedTokens = GetOrCreateRevokedTokens();
            revokedTokens.Add(token);
        }

        if (removeRefreshTokens)
        {
            RemoveRefreshTokens(subject, token);
        }
    }

    private HashSet<string> GetOrCreateRevokedTokens()
    {
        lock (_revokedTokensLock)
        {
            if (_memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string> storedValue))
            {
                return storedValue;
            }

            _memoryCache.CreateEntry(RevokedCacheEntryName);
            storedValue = new HashSet<string>();
            _memoryCache.Set(RevokedCacheEntryName, storedValue, TimeSpan.FromDays(CacheExpiredDays));

            return storedValue;
        }
    }

    private string RefreshInternal(string token, Guid subject, string refreshToken)
    {
        var cacheKey = GetRefreshCacheKey(subject);

        lock (_refreshTokensLock)
        {
            // Example: refresh token R is paired with old access token A, and the new token is B.
            // Because B differs from A, A is added to the revoked set and R is repointed to B. If
            // R is not stored, nothing changes.
            if (_memoryCache.TryGetValue(cacheKey, out Dictionary<string, string> storedValue)
                && storedValue.TryGetValue(refreshToken, out var outRefreshToken)
                && token != outRefreshToken)
            {
                // removeRefreshTokens keeps its default of false here, so R itself is not removed
                // while its old access token is revoked.
                InvalidateInternal(storedValue[refreshToken]);
                storedValue[refreshToken] = token;
            }
        }

        return token;
    }

    public void RevokeBySubjects(IReadOnlyCollection<Guid> subjects)
    {
        // Only tokens recorded by Create are found, and subjects with no cached set are skipped.
        var revokedTokens = GetOrCreateRevokedTokens();
        
        foreach (var subject in subjects)
        {
            var cacheKey = GetAccessTokenCacheKey(subject);

            if (!_memoryCache.TryGetValue(cacheKey, out HashSet<string> accessTokens))
            {
                continue;
            }

            lock (_accessTokensLock)
            {
                foreach (var token in accessTokens)
                {
                    lock (_revokedTokensLock)
                    {
                        revokedTokens.Add(token);
                    }
                    accessTokens.Remove(token);
                    RemoveRefreshTokens(subject, token);
                }
            }
        }
    }

    private void RemoveRefreshTokens(Guid subject, string accessToken)
    {
        var refreshCacheKey = GetRefreshCacheKey(subject);

        lock (_refreshTokensLock)
        {
            if (_memoryCache.TryGetValue(refreshCacheKey, out Dictionary<string, string> storedValue))
            {
                // Every refresh token whose paired access token equals accessToken is removed, so
                // one access token can end several refresh tokens.
                foreach (var kvp in storedValue.Where(kvp => kvp.Value == accessToken))
                {
                    storedValue.Remove(kvp.Key);
                }
            }
        }
    }
}
