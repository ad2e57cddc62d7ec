/*
 * Calls the settings client's methods in sequence against a local ApiListener, then finds each
 * recorded request by its route to check what it sent. Text answers come from a text/plain helper,
 * and writes are answered with a plain 200. The route table must cover every call, and each route
 * may be hit only once, because Sent requires exactly one request per route.
 */
using System.Text;
using AI.CredentialsContracts;
using AI.Enterprise.API.Client.Settings;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Models.Credentials;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.ScanScheduler;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests.ApiClient;

/// <summary>
/// The settings and credentials client: credentials read as the server's text and written as JSON
/// inside JSON or as a bare JSON string, report credentials by query and POST, deletes, the
/// settings scope, log and scan scheduler settings, and an auth provider sent as a form field.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// Record whose ApiUrl property gives the client its base address through IApiUrlProvider.
    /// </summary>
    private sealed record UrlProvider(string ApiUrl) : IApiUrlProvider;

    [Fact]
    public async Task SettingsAndCredentialsCallsReachTheServerInTheirForm()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        using var client = new SettingsProviderClient(provider, NullLogger<SettingsProviderClient>.Instance, new UrlProvider(server.Url));
        var (id, projectId, settingsId, providerId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        const string stored = "{\"UserName\":\"scan\",\"Password\":\"p\"}";
        var basic = new BasicCredentials { UserName = "scan", Password = "p" };
        // The salt and the credentials come back as plain text, which the client returns as the
        // string it received.
        ApiAnswer Text(string text) => new(200, Encoding.UTF8.GetBytes(text), "text/plain");
        ApiAnswer Ok(ApiRequest _) => ApiAnswer.Status(200);
        server.On("GET api/credentials/global/accessTokenSalt", _ => Text("salt-1"));
        server.On("PUT api/credentials/global/accessTokenSalt", Ok);
        // The credentials type goes out as a query parameter by its enum name.
        server.On($"GET api/credentials/projects/{projectId}/bb/{id}?type=Basic", _ => Text(stored));
        server.On($"PUT api/credentials/projects/{projectId}/bb/{id}", Ok);
        server.On($"PUT api/credentials/projects/{projectId}/bbproxy/{id}", Ok);
        server.On($"GET api/credentials/global/report?id={id}&globalSettingsId={settingsId}", _ => Text(stored));
        server.On("POST api/credentials/global/report", Ok);
        server.On($"DELETE api/credentials/projects/{projectId}", Ok);
        server.On($"DELETE api/credentials/mail/{id}", Ok);
        server.On("GET api/settings", new { Scope = 0, Properties = new { ConnectionString = "Host=127.0.0.1" } });
        server.On("GET api/settings/logs", new { fileLoggingLevel = "Warn" });
        server.On("GET health/settingsProvider", _ => Text("Healthy"));
        server.On("GET api/settings/scanScheduler", new { AgentCheckInterval = "00:00:30", SchedulingLocked = true });
        server.On("PUT api/settings/scanScheduler", Ok);
        server.On($"PUT api/settings/auth/providers/{providerId}", Ok);

        Assert.Equal("salt-1", await client.ReadAccessTokensSaltAsync());
        Assert.True(await client.PutAccessTokensSaltAsync("salt-2"));
        // The stored credentials are returned exactly as the server's text, without being parsed.
        Assert.Equal(stored, await client.GetBlackBoxCredentialsAsync(id, projectId, CredentialsType.Basic));
        Assert.True(await client.UpdateBlackBoxCredentialsAsync(id, projectId, CredentialsType.Basic, basic));
        Assert.True(await client.UpdateBlackBoxProxyCredentialsAsync(id, projectId, basic));
        Assert.Equal(stored, await client.GetReportCredentialsAsync(id, settingsId));
        Assert.True(await client.UpdateReportCredentialsAsync(id, settingsId, basic));
        Assert.True(await client.DeleteProjectCredentialsAsync(projectId));
        Assert.True(await client.DeleteMailCredentialsAsync(id));
        Assert.Equal("Host=127.0.0.1", (await client.GetSettingsAsync()).Properties["ConnectionString"]);
        // "Warn" is read into the LogLevel enum by name.
        Assert.Equal(LogLevel.Warn, (await client.GetLogSettingsAsync()).FileLoggingLevel);
        Assert.Equal("Healthy", await client.CheckHealthAsync());
        var scheduler = await client.GetScanSchedulerSettingsAsync();
        // "00:00:30" is parsed into a TimeSpan of 30 seconds.
        Assert.Equal(TimeSpan.FromSeconds(30), scheduler.AgentCheckInterval);
        await client.UpdateScanSchedulerSettingsAsync(scheduler);
        // A null provider returns false without sending a request; the count of 15 below holds
        // only if this call sends nothing.
        Assert.False(await client.CreateOrUpdateProviderAsync(providerId, null));
        Assert.True(await client.CreateOrUpdateProviderAsync(providerId, new AuthProviderSettingsBaseModel { Name = "corp" }));

        var requests = server.Requests.ToArray();
        ApiRequest Sent(string route) => requests.Single(x => x.Route == route);
        // Traced: each call from the salt read to the scheduler update sends one request, 14 in
        // all, and the second provider call adds the 15th.
        Assert.Equal(15, requests.Length);
        Assert.All(requests, x => Assert.Equal("Bearer " + provider.CurrentToken, x.Authorization));
        Assert.Equal("salt-2", Sent("PUT api/credentials/global/accessTokenSalt").Json<string>());
        // The body wraps the credentials as JSON held in a string field, so Credentials has to be
        // parsed a second time.
        var target = Sent($"PUT api/credentials/projects/{projectId}/bb/{id}").Json<BlackBoxCredentialsModel>();
        Assert.Equal(CredentialsType.Basic, target.Type);
        Assert.Equal("scan", JsonConvert.DeserializeObject<BasicCredentials>(target.Credentials).UserName);
        // The proxy credentials go out as a bare JSON string that holds the serialized object.
        var proxy = Sent($"PUT api/credentials/projects/{projectId}/bbproxy/{id}").Json<string>();
        Assert.Equal("p", JsonConvert.DeserializeObject<BasicCredentials>(proxy).Password);
        var report = Sent("POST api/credentials/global/report").Json<ReportCredentialsModel>();
        // The report body echoes both ids, and its Credentials must equal stored, so the
        // serialized BasicCredentials has UserName before Password and no spaces.
        Assert.Equal((id, settingsId, stored), (report.Id, report.GlobalSettingsId, report.Credentials));
        Assert.True(Sent("PUT api/settings/scanScheduler").Json<ScanSchedulerSettingsModel>().SchedulingLocked);
        // The provider is sent as multipart form data, and a part named Provider carries its JSON
        // with camelCase property names.
        var form = Sent($"PUT api/settings/auth/providers/{providerId}");
        Assert.StartsWith("multipart/form-data", form.ContentType);
        Assert.Contains("name=Provider", form.Text);
        Assert.Contains("\"name\":\"corp\"", form.Text);
    }
}
