/*
 * Issues JWTs through the token builder and keeps three kinds of state in the memory cache. Each
 * subject has a set of access tokens made by Create. Each subject also has a dictionary mapping
 * each refresh token to the access token it currently stands for. One shared set holds revoked
 * tokens. Validation checks that revoked set and the scope claim read from the token. Refreshing
 * issues a new access token and revokes the one the refresh token used to map to. Each collection
 * is changed under its own lock object.
 */
using System.Security.Claims;

using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Security.Extensions;

using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt;

public class TokenService : ITokenService
{
	private const string RevokedCacheEntryName = "revokedTokens";
	private const string RefreshCacheEntryName = "refreshToken";
	private const string AccessTokensCacheEntryName = "accessToken";
	/// <summary>
	/// Every Set call uses this as expiry relative to now, so an entry lasts one day after it was
	/// last stored.
	/// </summary>
	private const byte CacheExpiredDays = 1;

	private readonly ITokenBuilder _tokenBuilder;
	private readonly IMemoryCache _memoryCache;
	private readonly ITokenReader _tokenReader;
	private readonly ILogger<TokenService> _logger;

	private readonly object _accessTokensLock = new();
	private readonly object _refreshTokensLock = new();
	private readonly object _revokedTokensLock = new();

	public TokenService(
		ITokenBuilder tokenBuilder,
		IMemoryCache memoryCache,
		ITokenReader tokenReader,
		ILogger<TokenService> logger
	)
	{
		_tokenBuilder = tokenBuilder ?? throw new ArgumentNullException(nameof(tokenBuilder));
		_memoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
		_tokenReader = tokenReader ?? throw new ArgumentNullException(nameof(tokenReader));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger));
	}

	public string Create(Guid subject, AuthScope scope, IDictionary<string, string>? additionalClaims = null)
	{
		// This scope is issued only by CreateByAccessToken, which also adds the access-token scope
		// claims that this path would leave out.
		if (scope == AuthScope.CheckAccessByAccessToken)
		{
			throw new InvalidOperationException();
		}

		var claims = new List<Claim>();
		var token = CreateInternal(claims, scope, additionalClaims).GetToken(subject, claims, scope);
		var key = GetAccessTokenCacheKey(subject);
		// The set is stored in the cache on the first token for a subject. Later calls add to that
		// same instance, so the cache needs no further Set.
		if (!_memoryCache.TryGetValue(key, out HashSet<string>? tokens))
		{
			_memoryCache.CreateEntry(key);
			tokens = new HashSet<string>();
			_memoryCache.Set(key, tokens, TimeSpan.FromDays(CacheExpiredDays));
		}

		lock (_accessTokensLock)
		{
			tokens!.Add(token);
		}

		return token;
	}

	public string CreateByAccessToken(
		Guid subject,
		AccessTokenScopeType accessScopes,
		IDictionary<string, string>? additionalClaims = null)
	{
		var claims = new List<Claim>();
		// Unlike Create, this token is not added to the subject's access-token set.
		var token = CreateInternal(claims, AuthScope.CheckAccessByAccessToken, additionalClaims)
			.BuildAccessTokenScopes(claims, accessScopes)
			.GetToken(subject, claims, AuthScope.CheckAccessByAccessToken);

		return token;
	}

	public string CreateRefreshToken(
		Guid subject,
		AuthScope scope,
		string accessToken,
		IDictionary<string, string>? additionalClaims = null)
	{
		var claims = new List<Claim>();
		var token = CreateInternal(claims, scope, additionalClaims).GetToken(subject, claims, scope);
		var key = GetRefreshCacheKey(subject);
		lock (_refreshTokensLock)
		{
			if (!_memoryCache.TryGetValue(key, out Dictionary<string, string>? refreshTokens))
			{
				_memoryCache.CreateEntry(key);
				refreshTokens = new Dictionary<string, string>();
				_memoryCache.Set(key, refreshTokens, TimeSpan.FromDays(CacheExpiredDays));
			}

			// TryAdd keeps the first mapping if the same refresh token string is already present.
			refreshTokens!.TryAdd(token, accessToken);
		}

		return token;
	}

	public string CreateInternalToken(Guid subject)
	{
		var claims = new List<Claim>();
		AuthScope scope = AuthScope.Internal;
		var token = _tokenBuilder
			.BuildScope(claims, scope)
			.GetToken(subject, claims, scope);
		return token;
	}

	public void Invalidate(string token)
	{
		InvalidateInternal(token, true);
	}

	public void ValidateToken(string token)
	{
		lock (_revokedTokensLock)
		{
			_memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string>? revokedTokens);
			if (revokedTokens is not null && revokedTokens.Contains(token))
			{
				_logger.LogWarning("Token '{}' is revoked", _tokenReader.GetSubject(token));
				throw new UnauthorizedAccessException("Token is revoked");
			}
		}

		// A token that is not revoked still fails here if its scope claim reads as None.
		if (_tokenReader.GetAuthScope(token) == AuthScope.None)
		{
			_logger.LogWarning("Token '{}' with incorrect scope", _tokenReader.GetSubject(token));
			throw new SecurityTokenValidationException("TokenInvalid");
		}
	}

	/// <summary>
	/// Any exception, including one thrown by the token reader on a malformed token, turns into
	/// false and a warning.
	/// </summary>
	public bool ValidateTokenSilent(string token)
	{
		try
		{
			ValidateToken(token);
			return true;
		}
		catch (Exception e)
		{
			_logger.LogWarning("Validate token silent failed with error {}", e.Message);
			return false;
		}
	}

	/// <summary>
	/// A refresh token passes only while it is in the subject's dictionary. If that entry expires,
	/// every refresh token for the subject fails.
	/// </summary>
	public void ValidateRefreshToken(Guid subject, string token)
	{
		var key = GetRefreshCacheKey(subject);
		lock (_refreshTokensLock)
		{
			if (_memoryCache.TryGetValue(key, out Dictionary<string, string>? tokens) &&
				tokens!.ContainsKey(token))
			{
				return;
			}
		}

		throw new UnauthorizedAccessException("Token was revoked");
	}

	public string Refresh(Guid subject, AuthScope scope, string refreshToken, IDictionary<string, string>? additionalClaims = null)
	{
		var token = Create(subject, scope, additionalClaims);

		// An unknown refresh token is not rejected here; the new access token is still returned,
		// just with no remapping.
		return RefreshInternal(token, subject, refreshToken);
	}

	public string RefreshByAccessToken(
		Guid subject,
		string refreshToken,
		AccessTokenScopeType accessScopes,
		IDictionary<string, string>? additionalClaims = null)
	{
		var token = CreateByAccessToken(subject, accessScopes, additionalClaims);

		return RefreshInternal(token, subject, refreshToken);
	}

	private ITokenBuilder CreateInternal(List<Claim> claims, AuthScope scope, IDictionary<string, string>? additionalClaims = null)
	{
		return _tokenBuilder.BuildScope(claims, scope).BuildAdditionalClaims(claims, additionalClaims);
	}

	private string GetRefreshCacheKey(Guid subject)
	{
		// For example, a subject with Guid g gets the key "refreshToken_g", and access tokens use
		// "accessToken_g".
		return $"{RefreshCacheEntryName}_{subject}";
	}

	private string GetAccessTokenCacheKey(Guid subject)
	{
		return $"{AccessTokensCacheEntryName}_{subject}";
	}

	private void InvalidateInternal(string token, bool removeRefreshTokens = false)
	{
		// The subject is read before revocation so the refresh dictionary for that subject can be
		// found afterwards.
		var sub = _tokenReader.GetSubject(token);
		lock (_revokedTokensLock)
		{
			GetOrCreateRevokedTokens().Add(token);
		}
		// The revoked lock is released before RemoveRefreshTokens takes the refresh lock.
		// RefreshInternal nests them the other way round, refresh then revoked, so this order must
		// not be reversed.
		if (removeRefreshTokens)
		{
			RemoveRefreshTokens(sub, token);
		}
	}

	private HashSet<string> GetOrCreateRevokedTokens()
	{
		// Each new revocation keeps the whole set for another day, so the set never expires with
		// revocations younger than the tokens they revoke.
		if (_memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string>? tokens))
		{
			return _memoryCache.Set(RevokedCacheEntryName, tokens!, TimeSpan.FromDays(CacheExpiredDays));
		}

		_memoryCache.CreateEntry(RevokedCacheEntryName);
		tokens = new HashSet<string>();
		_memoryCache.Set(RevokedCacheEntryName, tokens, TimeSpan.FromDays(CacheExpiredDays));
		return tokens;
	}

	private string RefreshInternal(string token, Guid subject, string refreshToken)
	{
		var key = GetRefreshCacheKey(subject);
		lock (_refreshTokensLock)
		{
			// Example: refresh token R maps to A1, and Refresh builds A2. A1 is revoked and R now
			// maps to A2. If the mapped token already equals the new one, nothing changes.
			if (_memoryCache.TryGetValue(key, out Dictionary<string, string>? tokens) &&
				tokens!.TryGetValue(refreshToken, out var mapToken) &&
				token != mapToken)
			{
				// This passes false so the entry for R being updated is not removed while it is
				// being remapped.
				InvalidateInternal(tokens[refreshToken]);
				tokens[refreshToken] = token;
			}
		}

		return token;
	}

	private void RemoveRefreshTokens(Guid subject, string accessToken)
	{
		var key = GetRefreshCacheKey(subject);
		lock (_refreshTokensLock)
		{
			if (_memoryCache.TryGetValue(key, out Dictionary<string, string>? refreshTokens))
			{
				// Every refresh token that maps to the invalidated access token is dropped, so
				// none of them can be validated afterwards.
				foreach (var kvp in refreshTokens!.Where(kvp => kvp.Value == accessToken))
				{
					refreshTokens.Remove(kvp.Key);
				}
			}
		}
	}
}
