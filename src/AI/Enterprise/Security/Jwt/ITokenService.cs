/*
 * Create issues a token from an auth scope, and CreateByAccessToken issues one from access token
 * scopes. The refresh forms take a refresh token and return a new token string, and Invalidate
 * revokes a token.
 */
using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Jwt;

/// <summary>
/// Issues, refreshes, revokes and checks the tokens of a subject.
/// </summary>
public interface ITokenService
{
	string Create(Guid subject, AuthScope scope, IDictionary<string, string>? additionalClaims = null);

	/// <summary>
	/// Scopes come from a personal access token rather than from an auth scope.
	/// </summary>
	string CreateByAccessToken(Guid subject, AccessTokenScopeType accessScopes, IDictionary<string, string>? additionalClaims = null);

	/// <summary>
	/// Takes the access token that this refresh token goes with.
	/// </summary>
	string CreateRefreshToken(Guid subject, AuthScope scope, string accessToken, IDictionary<string, string>? additionalClaims = null);

	string CreateInternalToken(Guid subject);

	void Invalidate(string token);

	void ValidateToken(string token);

	/// <summary>
	/// Gives the outcome as a bool, where ValidateToken returns nothing.
	/// </summary>
	bool ValidateTokenSilent(string token);

	void ValidateRefreshToken(Guid subject, string token);

	string Refresh(Guid subject, AuthScope scope, string refreshToken, IDictionary<string, string>? additionalClaims = null);

	string RefreshByAccessToken(Guid subject, string refreshToken, AccessTokenScopeType accessScopes, IDictionary<string, string>? additionalClaims = null);
}
