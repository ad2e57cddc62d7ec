/*
 * Names of the custom JWT claims that carry the token's scopes.
 */
namespace AI.Enterprise.Security.Jwt;

public static class CustomClaimsConstants
{
    public const string AuthScopeClaimName = "AuthScope";
    public const string AccessScopes = "AccessScopes";
}
