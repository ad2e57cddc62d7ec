using System.Security.Claims;

using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Jwt;

/// <summary>
/// Builds a JWT step by step: each Build call adds claims to the list and returns the builder.
/// </summary>
public interface ITokenBuilder
{
	ITokenBuilder BuildScope(IList<Claim> claims, AuthScope scope);

	ITokenBuilder BuildAccessTokenScopes(IList<Claim> claims, AccessTokenScopeType scopes);

	ITokenBuilder BuildAdditionalClaims(IList<Claim> claims, IDictionary<string, string>? additionalClaims);

	string GetToken(Guid subject, IList<Claim> claims, AuthScope scope);
}
