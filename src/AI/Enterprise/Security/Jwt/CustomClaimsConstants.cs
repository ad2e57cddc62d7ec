using System.IdentityModel.Tokens.Jwt;

using AI.Enterprise.Security.Extensions;

namespace AI.Enterprise.Security.Jwt;

/// <summary>
/// TokenReader matches these names exactly and throws when a claim is missing, so renaming one
/// breaks tokens issued earlier.
/// </summary>
public static class CustomClaimsConstants
{
	/// <summary>
	/// Claim name for <see cref="AI.Domain.Auth.AuthScope"/>
	/// </summary>
	public const string AuthScopeClaimName = "AuthScope";

	/// <summary>
	/// Claim name for <see cref="AI.Domain.AccessToken.Enums.AccessTokenScopeType"/>
	/// </summary>
	public const string AccessScopes = "AccessScopes";
}
