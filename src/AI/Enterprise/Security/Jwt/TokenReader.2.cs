/*
 * Reads claims from a JWT string by parsing it, without checking its signature or lifetime.
 * ReadFrom parses the token and passes a SecurityTokenContext wrapper to a mapping delegate, and
 * each public getter is a one-line mapping over that wrapper. The context turns the AuthScope and
 * AccessScopes claims written by JwtTokenBuilder back into enums. It throws when such a claim is
 * absent and returns None when the value is not a parseable enum name. A malformed token string
 * fails inside ReadJwtToken before any mapping runs.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt;

public class TokenReader : ITokenReader
{
    /// <summary>
    /// The context is a ref struct, so the delegate cannot store or capture it and must pull out
    /// its result during the call.
    /// </summary>
    public delegate T ReadTokenDelegate<T>(SecurityTokenContext token);

    public T ReadFrom<T>(string token, ReadTokenDelegate<T> map)
    {
        var securityToken = new JwtSecurityTokenHandler().ReadJwtToken(token);
        return map.Invoke(new SecurityTokenContext(securityToken));
    }

    public Guid GetSubject(string token)
    {
        return ReadFrom(token, t => t.GetSubject());
    }

    public string GetTokenName(string token)
    {
        return ReadFrom(token, t => t.TokenName);
    }

    public string GetCreatorName(string token)
    {
        return ReadFrom(token, t => t.CreatorName);
    }

    public string GetCreatorEmail(string token)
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

    /// <summary>
    /// As a ref struct it lives only on the stack and cannot be boxed or captured by a lambda,
    /// which is why it is only handed into ReadTokenDelegate.
    /// </summary>
    public readonly ref struct SecurityTokenContext
    {
        private readonly JwtSecurityToken _token;

        public SecurityTokenContext(JwtSecurityToken token)
        {
            _token = token;
        }

        /// <summary>
        /// Standard profile claims are read by name, and each property gives null when its claim is
        /// absent.
        /// </summary>
        public string TokenName => GetClaim(_token.Payload, "given_name");

        public string CreatorName => GetClaim(_token.Payload, "name");

        public string CreatorEmail => GetClaim(_token.Payload, "email");

        public DateTime IssuedAt => _token.IssuedAt;

        public DateTime ExpirationDate => _token.ValidTo;

        public Guid GetSubject()
        {
            // A missing sub claim or one that is not a Guid is reported as
            // InvalidOperationException.
            if (!Guid.TryParse(_token.Subject, out var id))
            {
                throw new InvalidOperationException("TokenInvalid");
            }
            
            return id;
        }
        
        public AuthScope GetAuthScope()
        {
            var claimValue = GetClaim(_token.Payload, CustomClaimsConstants.AuthScopeClaimName);

            if (claimValue == null)
            {
                throw new InvalidOperationException("TokenInvalid");
            }
            
            // This Enum.TryParse overload is case-sensitive and also accepts numeric text, so a
            // claim of "7" parses even when no member has that value.
            if (!Enum.TryParse(claimValue, out AuthScope scope))
            {
                return AuthScope.None;
            }

            return scope;
        }
        
        public AccessTokenScopeType GetAccessTokenScopeType()
        {
            var claimValue = GetClaim(_token.Payload, CustomClaimsConstants.AccessScopes);

            if (claimValue == null)
            {
                throw new InvalidOperationException("TokenInvalid");
            }
            
            if (!Enum.TryParse(claimValue, out AccessTokenScopeType scope))
            {
                return AccessTokenScopeType.None;
            }

            return scope;
        }

        /// <summary>
        /// A missing claim and a claim with a null value both give null. Any other value is turned
        /// into text with ToString.
        /// </summary>
        private static string GetClaim(JwtPayload payload, string type)
        {
            if (!payload.TryGetValue(type, out var value))
            {
                return null;
            }

            return value?.ToString();
        }
    }
}
