/*
 * Calls one method of each remaining client, using a signed-in provider against a local
 * ApiListener, and checks the value read back or the error raised. Each route is registered with
 * the answer its client expects. At the end, every recorded request must carry the provider's
 * current bearer token.
 */
using AI.Common.PathUtils;
using AI.Enterprise.API.Client;
using AI.Enterprise.API.Client.FilesStore;
using AI.Enterprise.API.Client.Permission;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts.ApiException;
using Microsoft.Extensions.Logging.Abstractions;
using Utilities.Common.Compression;
using Xunit;

namespace Security.Tests.ApiClient;

/// <summary>
/// One call of each remaining client area: licensing, versions, users, change history, the
/// branch's file tree, source control, server settings and permissions.
/// </summary>
public class OtherAreasTests
{
    /// <summary>
    /// Positional record whose ApiUrl property serves as the IApiUrlProvider that MembershipClient
    /// takes in place of a URL string.
    /// </summary>
    private sealed record UrlProvider(string ApiUrl) : IApiUrlProvider;

    [Fact]
    public async Task EachAreaReachesTheServerInItsForm()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        var log = NullLogger.Instance;
        var (projectId, branchId, userId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        server.On("GET api/licensing/fingerprint", "FP-1");
        // The licence update answers 400, so UpdateLicenseAsync must throw EnterpriseApiException,
        // yet the request is still recorded and checked below.
        server.On("PUT api/licensing", _ => ApiAnswer.Status(400));
        // The agent name goes into the path and the version into the query, as built from
        // IsVersionAllowedAsync("agent", "5.1").
        server.On("GET api/versions/agent/isAllowed?version=5.1", true);
        server.On("GET api/auth/users/current", new { id = userId });
        server.On($"GET api/history/branches/{branchId}?entityId=e1", Array.Empty<object>());
        // The path made by AsPath follows the branch id, with a depth of 1 in the query.
        server.On($"GET api/directoryContent/{projectId}/branches/{branchId}/src/main?depth=1", new { });
        // Reading source control branches is a POST, and the array in the answer comes back
        // unchanged.
        server.On($"POST api/sourceControl/{projectId}/branches", new[] { "main", "dev" });
        server.On("GET api/serverSettings/proxy", new { });
        server.On($"GET api/auth/users/{userId}/permissions", Array.Empty<object>());

        using var licensing = new LicensingClient(provider, log, server.Url);
        Assert.Equal("FP-1", await licensing.GetFingerprintAsync());
        await Assert.ThrowsAsync<EnterpriseApiException>(() => licensing.UpdateLicenseAsync("LICENCE"));
        // The licence text goes out as a JSON string with its quotes, not as raw text.
        Assert.Contains(server.Requests, x => x.Route == "PUT api/licensing" && x.Text == "\"LICENCE\"");
        using var updates = new UpdateApiClient(provider, new DotNetCompressor(), log, server.Url);
        Assert.True(await updates.IsVersionAllowedAsync("agent", "5.1"));
        using var members = new MembershipClient(provider, log, new UrlProvider(server.Url));
        Assert.Equal(userId, (await members.GetCurrentUserAsync()).Id);
        using var history = new ChangeHistoryClient(provider, log, server.Url);
        Assert.Empty(await history.GetHistoryAsync(branchId, "e1"));
        using var files = new FileSystemClient(provider, log, server.Url);
        Assert.NotNull(await files.GetDirectoryContentAsync(projectId, branchId, "src/main".AsPath()));
        using var vcs = new VcsContentClient(provider, log, server.Url);
        Assert.Equal(new[] { "main", "dev" }, await vcs.GetBranchesAsync(projectId));
        using var system = new SystemManagementClient(provider, log, server.Url);
        Assert.NotNull(await system.GetProxySettingsAsync());
        using var permissions = new PermissionsClient(provider, log, server.Url);
        Assert.Empty(await permissions.GetUserGlobalPermissionsAsync(userId));

        Assert.All(server.Requests, x => Assert.Equal("Bearer " + provider.CurrentToken, x.Authorization));
    }
}
