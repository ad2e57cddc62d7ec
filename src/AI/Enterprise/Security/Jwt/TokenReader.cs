/*
 * Reads values out of an encoded JWT: ReadFrom parses the string into a JwtSecurityToken, wraps it
 * in SecurityTokenContext and hands that to a mapping delegate. Each Get method is a one-line
 * mapping, so every call parses the token again. Custom claims are looked up by the names in
 * CustomClaimsConstants, the same names JwtTokenBuilder writes.
 */
using System.IdentityModel.Tokens.Jwt;

using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Jwt;

public class TokenReader : ITokenReader
{
	/// <summary>
	/// Because SecurityTokenContext is a ref struct, the mapper cannot store it; it must return a
	/// plain value taken from it.
	/// </summary>
	public delegate T ReadTokenDelegate<T>(SecurityTokenContext token);

	public T ReadFrom<T>(string token, ReadTokenDelegate<T> map)
	{
		var jwtSecurityToken = new JwtSecurityTokenHandler().ReadJwtToken(token);
		var securityTokenContext = new SecurityTokenContext(jwtSecurityToken);
		return map.Invoke(securityTokenContext);
	}

	public Guid GetSubject(string token)
	{
		return ReadFrom(token, t => t.GetSubject());
	}

	public string? GetTokenName(string token)
	{
		return ReadFrom(token, t => t.TokenName);
	}

	public string? GetCreatorName(string token)
	{
		return ReadFrom(token, t => t.CreatorName);
	}

	public string? GetCreatorEmail(string token)
	{
		return ReadFrom(token, t => t.CreatorEmail);
	}

	public DateTime GetIssueDate(string token)
	{
		return ReadFrom(token, t => t.IssuedAt);
	}

	public DateTime GetExpirationDate(string token)
	{
		return ReadFrom(token, t => t.ExpirationDate);
	}

	public AuthScope GetAuthScope(string token)
	{
		return ReadFrom(token, t => t.GetAuthScope());
	}

	public AccessTokenScopeType GetAccessTokenScopeType(string token)
	{
		return ReadFrom(token, t => t.GetAccessTokenScopeType());
	}

	public readonly ref struct SecurityTokenContext
	{
		private readonly JwtSecurityToken _token;

		public SecurityTokenContext(JwtSecurityToken token)
		{
			_token = token;
		}

		public string? TokenName => GetClaim(_token.Payload, "given_name");

		public string? CreatorName => GetClaim(_token.Payload, "name");

		public string? CreatorEmail => GetClaim(_token.Payload, "email");

		public DateTime IssuedAt => _token.IssuedAt;

		public DateTime ExpirationDate => _token.ValidTo;

		public Guid GetSubject()
		{
			// A missing sub claim leaves Subject null, which TryParse also rejects, so both cases
			// throw.
			if (!Guid.TryParse(_token.Subject, out var sub))
			{
				throw new InvalidOperationException("TokenInvalid");
			}

			return sub;
		}

		public AuthScope GetAuthScope()
		{
			var claimValue = GetClaim(_token.Payload, CustomClaimsConstants.AuthScopeClaimName);

			if (claimValue is null)
			{
				throw new InvalidOperationException("TokenInvalid");
			}

			const AuthScope scopeNotFound = AuthScope.None;
			// Parsing is case-sensitive and accepts numeric text, so "Desktop" parses but
			// "desktop" falls back to None.
			if (!Enum.TryParse(claimValue, out AuthScope scope))
			{
				// this case can be when user revoke role to user without invalidate JWT token
				return scopeNotFound;
			}

			return scope;
		}

		public AccessTokenScopeType GetAccessTokenScopeType()
		{
			var claimValue = GetClaim(_token.Payload, CustomClaimsConstants.AccessScopes);

			if (claimValue is null)
			{
				throw new InvalidOperationException("TokenInvalid");
			}

			// On a parse failure the result is the enum's zero value.
			if (!Enum.TryParse(claimValue, out AccessTokenScopeType scope))
			{
				// this case can be when user changes Access Tokens to user without invalidate JWT token
				return default;
			}

			return scope;
		}

		private static string? GetClaim(JwtPayload payload, string type)
		{
			if (!payload.TryGetValue(type, out var value))
			{
				return null;
			}

			if (value is null)
			{
				return null;
			}

			// Non-string payload values come back as their ToString text, which is what the enum
			// parsers above receive.
			return value.ToString();
		}
	}
}
