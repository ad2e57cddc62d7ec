/*
 * Builds signed JWT strings: callers pass one claim list through the Build methods, which each
 * append claims and return the builder so calls can be chained, and then GetToken adds the
 * subject, wraps the list with issuer, audience and times, and signs it with HMAC-SHA256 using the
 * secret key. The token lifetime is picked from a map keyed by the scope's name, so every scope
 * passed to GetToken must have an entry.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Text;

using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;
using AI.Enterprise.Contracts.ApiException;

using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt;

/// <summary>
/// Builder that helps to create JsonWebToken
/// </summary>
public class JwtTokenBuilder : ITokenBuilder
{
	private readonly string _secretKey;
	private readonly string _issuer;
	private readonly string _audience;
	/// <summary>
	/// Keys are AuthScope names as produced by ToString, such as "Desktop" for AuthScope.Desktop.
	/// </summary>
	private readonly IDictionary<string, TimeSpan> _lifeTimes;

	public JwtTokenBuilder(string secretKey, string issuer, string audience, IDictionary<string, TimeSpan> lifeTimes)
	{
		// Empty strings are rejected the same way as null, both with ArgumentNullException.
		if (string.IsNullOrEmpty(secretKey))
		{
			throw new ArgumentNullException(nameof(secretKey));
		}

		if (string.IsNullOrEmpty(issuer))
		{
			throw new ArgumentNullException(nameof(issuer));
		}

		if (string.IsNullOrEmpty(audience))
		{
			throw new ArgumentNullException(nameof(audience));
		}

		_secretKey = secretKey;
		_issuer = issuer;
		_audience = audience;
		_lifeTimes = lifeTimes ?? throw new ArgumentNullException(nameof(lifeTimes));
	}

	/// <summary>
	/// Add a <see cref="AuthScope"/> claim for token
	/// </summary>
	/// <param name="claims">Token claims</param>
	/// <param name="scope"><see cref="AuthScope"/></param>
	/// <returns><see cref="ITokenBuilder"/></returns>
	public ITokenBuilder BuildScope(IList<Claim> claims, AuthScope scope)
	{
		claims.Add(new(CustomClaimsConstants.AuthScopeClaimName, scope.ToString()));
		return this;
	}

	/// <inheritdoc />
	public ITokenBuilder BuildAccessTokenScopes(IList<Claim> claims, AccessTokenScopeType scopes)
	{
		claims.Add(new(CustomClaimsConstants.AccessScopes, scopes.ToString()));
		return this;
	}

	public ITokenBuilder BuildAdditionalClaims(IList<Claim> claims, IDictionary<string, string>? additionalClaims)
	{
		if (additionalClaims == null)
		{
			return this;
		}

		// Claims are appended as they are read, so if a later pair has a null key or value, the
		// earlier pairs are already in the list when the exception is thrown.
		foreach (var (claimKey, claimValue) in additionalClaims)
		{
			if (claimKey == null || claimValue == null)
			{
				throw new EnterpriseApiException(
					"JWT Token building error. " +
					"Claim without key or value not supported. " +
					$"Claim key: {claimKey} Claim value: {claimValue}",
					HttpStatusCode.BadRequest);
			}

			claims.Add(new(claimKey, claimValue));
		}

		return this;
	}

	public string GetToken(Guid subject, IList<Claim> claims, AuthScope scope)
	{
		var signingKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_secretKey));
		// The subject is added to the caller's list itself, so the list passed in also ends up
		// holding the sub claim.
		claims.Add(new(JwtRegisteredClaimNames.Sub, subject.ToString()));
		var signingCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256);
		var jwtPayload = new JwtPayload(
			_issuer,
			_audience,
			claims,
			notBefore: DateTime.UtcNow,
			expires: DateTime.UtcNow.Add(GetLifetime(scope)),
			issuedAt: DateTime.UtcNow);

		var token = new JwtSecurityToken(
			new JwtHeader(signingCredentials),
			jwtPayload);
		var tokenString = new JwtSecurityTokenHandler().WriteToken(token);
		return tokenString;
	}

	private TimeSpan GetLifetime(AuthScope scope)
	{
		// A scope with no entry, for example None, fails here with a BadRequest error before any
		// token is written.
		if (_lifeTimes.TryGetValue(scope.ToString(), out var scopedLifetime))
		{
			return scopedLifetime;
		}

		throw new EnterpriseApiException($"Lifetime for scope {scope} is not exists", HttpStatusCode.BadRequest);
	}
}
