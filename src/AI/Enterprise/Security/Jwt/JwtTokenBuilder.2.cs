/*
 * Builds signed JWTs. Callers pass one claim list through the Build* methods, each of which
 * appends claims and returns the builder for chaining. GetToken then adds the subject claim and
 * signs the token with HMAC-SHA256, using the configured secret, issuer and audience. The lifetime
 * is looked up by the scope's enum name in the configured table, so every scope that reaches
 * GetToken needs an entry there.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Text;
using AI.Domain.Auth;
using AI.Domain.AccessToken.Enums;
using AI.Enterprise.Contracts.ApiException;
using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt;

public class JwtTokenBuilder : ITokenBuilder
{
    private readonly string _secretKey;
    private readonly string _issuer;
    private readonly string _audience;

    /// <summary>
    /// Keys are AuthScope names as produced by ToString, such as "BearerToken". A missing key makes
    /// GetToken throw a 400 error.
    /// </summary>
    private readonly IDictionary<string, TimeSpan> _lifeTimes;

    public JwtTokenBuilder(string secretKey, string issuer, string audience, IDictionary<string, TimeSpan> lifeTimes)
    {
        // Empty strings are rejected as well as null, and both cases are reported as
        // ArgumentNullException.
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

    public ITokenBuilder BuildScope(IList<Claim> claims, AuthScope scope)
    {
        // The scope is stored as its enum name so that TokenReader can parse it back with
        // Enum.TryParse.
        claims.Add(new (CustomClaimsConstants.AuthScopeClaimName, scope.ToString()));
        return this;
    }

    public ITokenBuilder BuildAccessTokenScopes(IList<Claim> claims, AccessTokenScopeType scopes)
    {
        claims.Add(new(CustomClaimsConstants.AccessScopes, scopes.ToString()));
        return this;
    }

    public ITokenBuilder BuildAdditionalClaims(IList<Claim> claims, IDictionary<string, string> additionalClaims)
    {
        if (additionalClaims == null)
        {
            return this;
        }

        // A null key or value stops the loop with a 400 error. Pairs added before the bad one stay
        // in the caller's list.
        foreach (var (key, val) in additionalClaims)
        {
            if (key == null || val == null)
            {
                throw new EnterpriseApiException("JWT Token building error. Claim without key or value not supported. " +
                                                 $"Claim key: {key} Claim value: {val}",
                                                 HttpStatusCode.BadRequest);
            }

            claims.Add(new Claim(key, val));
        }

        return this;
    }

    public string GetToken(Guid subject, IList<Claim> claims, AuthScope scope)
    {
        var signingKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_secretKey));
        // The sub claim is appended to the caller's list, so the list is changed by this call.
        claims.Add(new Claim(JwtRegisteredClaimNames.Sub, subject.ToString()));

        var credentials = new SigningCredentials(signingKey,  SecurityAlgorithms.HmacSha256);

        // Not-before and issued-at are the current UTC time, and expiry is that time plus the
        // scope's lifetime. For example, a 15-minute entry gives a token valid until 15 minutes
        // after creation.
        var jwtToken = new JwtSecurityToken(
            new JwtHeader(credentials), new JwtPayload(_issuer, _audience, claims,
                DateTime.UtcNow, DateTime.UtcNow.Add(GetLifetime(scope)), DateTime.UtcNow));

        return new JwtSecurityTokenHandler().WriteToken(jwtToken);
    }

    private TimeSpan GetLifetime(AuthScope scope)
    {
        if (_lifeTimes.TryGetValue(scope.ToString(), out var lifeTime))
        {
            return lifeTime;
        }

        throw new EnterpriseApiException($"Lifetime for scope {scope} is not exists", HttpStatusCode.BadRequest);
    }
}
