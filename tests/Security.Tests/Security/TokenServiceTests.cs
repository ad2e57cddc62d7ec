/*
 * Issues, validates, refreshes and revokes JWTs through TokenService, which signs them with an
 * HS256 key and keeps state in a MemoryCache. The cache's clock is a ManualClock that the tests
 * move by hand, so cached entries expire without any waiting. The same TokenReader is given to the
 * service and used by the tests to read claims back. The lifetime of each scope comes from the
 * dictionary handed to JwtTokenBuilder.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using AI.Domain.AccessToken.Enums;
using AI.Domain.Auth;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Internal;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using TokenReader = AI.Enterprise.Security.Jwt.TokenReader;
using Xunit;

namespace Security.Tests.Security;

public class TokenServiceTests
{
    /// <summary>
    /// HS256 needs a key of at least 256 bits; this string has 43 ASCII characters, which is 344
    /// bits in UTF-8.
    /// </summary>
    private const string Key = "a secret key of at least 256 bits for HS256";

    /// <summary>
    /// Each test gets a fresh instance, so moving the clock in one test never carries over into
    /// another.
    /// </summary>
    private readonly ManualClock _clock = new();
    private readonly TokenReader _reader = new();

    /// <summary>
    /// The issuer is auth and the audience is clients, and the expiry test checks both again by
    /// hand. A scope missing from the dictionary, such as Desktop, has no lifetime.
    /// </summary>
    private static JwtTokenBuilder Builder(TimeSpan applicationLifetime) => new(Key, "auth", "clients", new Dictionary<string, TimeSpan>
    {
        [nameof(AuthScope.Application)] = applicationLifetime,
        [nameof(AuthScope.RefreshApplication)] = TimeSpan.FromDays(1),
        [nameof(AuthScope.CheckAccessByAccessToken)] = TimeSpan.FromHours(1),
        [nameof(AuthScope.None)] = TimeSpan.FromHours(1),
    });

    /// <summary>
    /// Application tokens live 10 minutes unless a test asks for another lifetime.
    /// </summary>
    private TokenService Service(TimeSpan? applicationLifetime = null) => new(
        Builder(applicationLifetime ?? TimeSpan.FromMinutes(10)),
        new MemoryCache(Options.Create(new MemoryCacheOptions { Clock = _clock })),
        _reader,
        NullLogger<TokenService>.Instance);

    [Fact]
    public void IssuedTokenReadsBackWithItsClaimsAndScope()
    {
        var service = Service();
        var subject = Guid.NewGuid();

        var token = service.Create(subject, AuthScope.Application, new Dictionary<string, string> { ["name"] = "alice" });
        service.ValidateToken(token);
        Assert.Equal(subject, _reader.GetSubject(token));
        Assert.Equal(AuthScope.Application, _reader.GetAuthScope(token));
        Assert.Equal("alice", _reader.GetCreatorName(token));
        // JWT times are kept in whole seconds, so the gap may come out one second short of the
        // 10-minute lifetime.
        Assert.InRange(_reader.GetExpirationDate(token) - _reader.GetIssueDate(token), TimeSpan.FromSeconds(599), TimeSpan.FromSeconds(600));

        // The access token scope type travels as its own claim, beside the fixed
        // CheckAccessByAccessToken scope.
        var agentToken = service.CreateByAccessToken(subject, AccessTokenScopeType.ScanAgent);
        Assert.Equal(AuthScope.CheckAccessByAccessToken, _reader.GetAuthScope(agentToken));
        Assert.Equal(AccessTokenScopeType.ScanAgent, _reader.GetAccessTokenScopeType(agentToken));

        // A token by access token is only made through CreateByAccessToken; a scope with no
        // lifetime and a claim without a value are refused.
        Assert.Throws<InvalidOperationException>(() => service.Create(subject, AuthScope.CheckAccessByAccessToken));
        // The access-token scope fails with InvalidOperationException, while the other two cases
        // fail with EnterpriseApiException.
        Assert.Throws<EnterpriseApiException>(() => service.Create(subject, AuthScope.Desktop));
        Assert.Throws<EnterpriseApiException>(() => service.Create(subject, AuthScope.Application, new Dictionary<string, string> { ["name"] = null }));
    }

    [Fact]
    public void RefreshReplacesTheAccessTokenOfTheRefreshToken()
    {
        var service = Service();
        var subject = Guid.NewGuid();
        var access = service.Create(subject, AuthScope.Application);
        // The refresh token is bound to the access token it is created with.
        var refresh = service.CreateRefreshToken(subject, AuthScope.RefreshApplication, access);
        Assert.Equal(AuthScope.RefreshApplication, _reader.GetAuthScope(refresh));
        service.ValidateRefreshToken(subject, refresh);
        // A refresh token is checked against its subject, so a different Guid is refused.
        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateRefreshToken(Guid.NewGuid(), refresh));

        Thread.Sleep(1100); // a token issued in another second
        var renewed = service.Refresh(subject, AuthScope.Application, refresh);

        Assert.NotEqual(access, renewed);
        service.ValidateToken(renewed);
        // Refresh revokes the access token it replaces, but the refresh token stays usable
        // afterwards.
        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateToken(access));
        service.ValidateRefreshToken(subject, refresh);
    }

    [Fact]
    public void RevokedTokenAndTokenWithoutScopeAreRefused()
    {
        var service = Service();
        var subject = Guid.NewGuid();
        var access = service.Create(subject, AuthScope.Application);
        var refresh = service.CreateRefreshToken(subject, AuthScope.RefreshApplication, access);
        Assert.True(service.ValidateTokenSilent(access));

        service.Invalidate(access);

        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateToken(access));
        Assert.False(service.ValidateTokenSilent(access));
        // Revoking the access token also refuses the refresh token bound to it.
        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateRefreshToken(subject, refresh));

        // A token revoked near the end of the revoked set's day stays revoked after that day.
        var later = service.Create(subject, AuthScope.Application);
        // Revoked at 23 hours on the cache clock and checked again at 25 hours.
        _clock.UtcNow += TimeSpan.FromHours(23);
        service.Invalidate(later);
        _clock.UtcNow += TimeSpan.FromHours(2);
        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateToken(later));

        var noScope = service.Create(subject, AuthScope.None);
        // A None-scope token is signed but fails validation with a token exception, not the
        // UnauthorizedAccessException of a revoked token.
        Assert.Throws<SecurityTokenValidationException>(() => service.ValidateToken(noScope));
    }

    [Fact]
    public void ExpiredTokenIsRefusedAndRefreshTokensAreKeptForADay()
    {
        var service = Service(TimeSpan.FromMinutes(5));
        var subject = Guid.NewGuid();
        var access = service.Create(subject, AuthScope.Application);
        var refresh = service.CreateRefreshToken(subject, AuthScope.RefreshApplication, access);
        // Validates directly with the handler, outside the service, using the builder's issuer,
        // audience and key.
        var parameters = new TokenValidationParameters
        {
            ValidIssuer = "auth",
            ValidAudience = "clients",
            IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(Key)),
            // Lifetimes are checked on the test's clock, so a slow machine moves no token past its end.
            LifetimeValidator = (notBefore, expires, _, _) => notBefore <= _clock.UtcNow.UtcDateTime && _clock.UtcNow.UtcDateTime < expires,
        };
        var handler = new JwtSecurityTokenHandler();

        _clock.UtcNow = _reader.GetIssueDate(access);
        handler.ValidateToken(access, parameters, out _);
        // A token issued at T with a 5-minute lifetime expires at T+5m, so at T+5m1s the
        // validator's strict check fails.
        _clock.UtcNow += TimeSpan.FromMinutes(5) + TimeSpan.FromSeconds(1);
        Assert.Throws<SecurityTokenInvalidLifetimeException>(() => handler.ValidateToken(access, parameters, out _));

        // The refresh token still validates after its access token has expired.
        service.ValidateRefreshToken(subject, refresh);
        // One day on the cache clock, the RefreshApplication lifetime, ends the refresh token.
        _clock.UtcNow += TimeSpan.FromDays(1);
        Assert.Throws<UnauthorizedAccessException>(() => service.ValidateRefreshToken(subject, refresh));
    }

    private sealed class ManualClock : ISystemClock
    {
        /// <summary>
        /// Starts at the real current time and moves only when a test sets it.
        /// </summary>
        public DateTimeOffset UtcNow { get; set; } = DateTimeOffset.UtcNow;
    }
}
