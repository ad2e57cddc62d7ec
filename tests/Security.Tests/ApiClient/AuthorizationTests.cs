/*
 * Runs a token provider and a projects client against a local ApiListener and checks how tokens
 * are got, renewed and dropped, using the routes and headers the listener records. Failed
 * refreshes surface as EnterpriseApiException and do not block later ones. An unauthorized request
 * leads to a sign-in and a resend. Retry settings decide how often failed or dropped requests are
 * repeated.
 */
using System.Net;
using AI.Enterprise.API.Client;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Logging.Abstractions;
using Utilities.Common.Reliable;
using Xunit;

namespace Security.Tests.ApiClient;

public class AuthorizationTests
{
    [Fact]
    public async Task AccessTokenLogsInRefreshesAndLogsOut()
    {
        using var server = new ApiListener();
        var subject = Guid.NewGuid();
        server.AddAccessTokenLogin("agent-token", subject);
        server.On("GET api/auth/signout", _ => ApiAnswer.Status(200));
        var provider = new TokenProviderByAccessToken(new TokenReader(), NullLogger.Instance, server.Url, "agent-token");

        await provider.RefreshTokenAsync();
        var first = provider.CurrentToken;
        Assert.Equal(server.Token, first);
        Assert.Equal(subject, provider.CurrentSubject);

        // Forcing renews a token that is still held, so the new token must differ from the first
        // and match the listener's current Token.
        await provider.RefreshTokenAsync(force: true);
        Assert.NotEqual(first, provider.CurrentToken);
        Assert.Equal(server.Token, provider.CurrentToken);

        await provider.DisposeAsync();
        // The first refresh signs in with the access token, the forced one calls refreshToken
        // followed by currentTime, and DisposeAsync signs out, in exactly this order.
        Assert.Equal(new[]
        {
            "GET api/auth/signin?scopeType=CheckAccessByAccessToken",
            "GET api/auth/refreshToken",
            "GET api/auth/currentTime",
            "GET api/auth/signout"
        }, server.Routes());
    }

    [Fact]
    public async Task AFailedRefreshNeitherBlocksNorFailsTheNextOne()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();

        // While currentTime answers 400, a plain refresh of the signed-in provider throws.
        server.On("GET api/auth/currentTime", _ => ApiAnswer.Status(400), anonymous: true);
        await Assert.ThrowsAsync<EnterpriseApiException>(() => provider.RefreshTokenAsync());
        server.On("GET api/auth/currentTime", _ => ApiAnswer.Json(DateTime.UtcNow), anonymous: true);
        // Run apart, so that a refresh that never ends cannot hold the test.
        await Task.Run(() => provider.RefreshTokenAsync()).WaitAsync(TimeSpan.FromSeconds(10));

        // The forced refresh reaches refreshToken, so failing that route makes it throw.
        server.On("GET api/auth/refreshToken", _ => ApiAnswer.Status(400), anonymous: true);
        await Assert.ThrowsAsync<EnterpriseApiException>(() => provider.RefreshTokenAsync(force: true));
        // The token is still valid, so nothing is refreshed and the failed refresh is not thrown again.
        await provider.RefreshTokenAsync();
    }

    [Fact]
    public async Task UnauthorizedRequestLogsInAndIsSentAgain()
    {
        using var server = new ApiListener { Token = "none yet" };
        server.AddAccessTokenLogin("agent-token", Guid.NewGuid());
        server.On("GET api/projects/count", 3);
        var provider = new TokenProviderByAccessToken(new TokenReader(), NullLogger.Instance, server.Url, "agent-token");
        using var projects = new ProjectsApiClient(provider, NullLogger.Instance, server.Url);

        Assert.Equal(3, await projects.GetProjectsCountAsync());

        // Traced: the count request is refused, the provider signs in, and the same request is
        // sent again, three routes in all; the resent request carries the new bearer token.
        Assert.Equal(new[] { "GET api/projects/count", "GET api/auth/signin?scopeType=CheckAccessByAccessToken", "GET api/projects/count" },
            server.Routes());
        Assert.Equal("Bearer " + provider.CurrentToken, server.Requests.Last().Authorization);
    }

    [Fact]
    public async Task FailedAnswersBecomeApiExceptionsAndDroppedConnectionsAreRetried()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        // A 1 ms delay and a count of 2 allow up to three attempts per call, and the request
        // counts below rely on that.
        var retries = new RetryHttpRequestSettings(new RetrySettings(TimeSpan.FromMilliseconds(1), 2, false));
        using var projects = new ProjectsApiClient(provider, NullLogger.Instance, server.Url, retries);
        var projectId = Guid.NewGuid();
        var branchId = Guid.NewGuid();
        var drops = 1;
        server.On("GET api/projects/count", _ => ApiAnswer.Json(new { errorType = "LICENSE_FILE_IS_INVALID" }, 500));
        server.On($"GET api/projects/{projectId}/branches/working", _ => drops-- > 0 ? ApiAnswer.Dropped() : ApiAnswer.Json(branchId));

        // No route matches this project, so the not-found answer is not retried. Requests holds
        // just this call, because the sign-in done by SignInAsync is not counted there.
        var notFound = await Assert.ThrowsAsync<EnterpriseApiException>(() => projects.GetProjectAsync(projectId));
        Assert.True(notFound.IsEnterpriseNotFoundException());
        Assert.Single(server.Requests);

        // One attempt plus two retries of the 500 answer add 3 requests, and the errorType field
        // of the body is read into ErrorModel.ErrorType.
        var serverError = await Assert.ThrowsAsync<EnterpriseApiException>(() => projects.GetProjectsCountAsync());
        Assert.Equal(HttpStatusCode.InternalServerError, serverError.StatusCode);
        Assert.Equal(ApiErrorType.LICENSE_FILE_IS_INVALID, serverError.ErrorModel.ErrorType);
        Assert.Equal(1 + 3, server.Requests.Count);

        // The first branch request is dropped and drops falls to 0, so the retry gets the branch
        // id: 2 more requests, 6 in all.
        Assert.Equal(branchId, await projects.GetWorkingBranchAsync(projectId));
        Assert.Equal(1 + 3 + 2, server.Requests.Count);
    }
}
