/*
 * Drives EnterpriseLicenseService against a local ApiListener that plays the licensing endpoint.
 * It signs in first so that the API client sends a bearer token. Each RefreshAsync asks the server
 * again, and the assertions between refreshes show what a successful answer, a refused request and
 * a changed answer do to the validity flag, the project limit and the language list.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.API.Client;
using AI.License;
using Microsoft.Extensions.Logging.Abstractions;
using Security.Tests.ApiClient;
using Utilities.Common.Compression;
using Xunit;

namespace Security.Tests.License;

/// <summary>
/// The licence comes from GET api/licensing; it is invalid until a refresh reads it, and a refresh
/// that fails keeps what the last one read. The server here answers "not valid" with its limits.
/// </summary>
public class EnterpriseLicenseServiceTests
{
    [Fact]
    public async Task LicenceIsWhatTheServerLastAnswered()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        // The client gets the signed-in provider and the listener's URL, so its requests reach the
        // handler registered below.
        using var client = new EnterpriseLicenseApiClient(provider, new DotNetCompressor(), NullLogger.Instance, server.Url);
        var licence = new EnterpriseLicenseService(NullLogger<EnterpriseLicenseService>.Instance, client);
        var answer = ApiAnswer.Json(new { isValid = false, limitProjects = 5, languages = new[] { "Java" } });
        // The handler returns whatever `answer` holds when the request arrives, so reassigning
        // `answer` below changes what the next refresh reads.
        server.On("GET api/licensing", _ => answer);

        // Before the first refresh the service reports no licence: not valid and a project limit
        // of 0.
        Assert.False(licence.IsValid());
        Assert.Equal(0, licence.GetCountOfProjectsLimitation());

        await licence.RefreshAsync();
        Assert.False(licence.IsValid());
        // The limit of 5 and the Java language come straight from the JSON answer.
        Assert.Equal(5, licence.GetCountOfProjectsLimitation());
        Assert.True(licence.ContainsLanguage(ProgrammingLanguageGroup.Java));
        Assert.False(licence.ContainsLanguage(ProgrammingLanguageGroup.DotNetCore));

        // A 403 makes the refresh fail; the asserts after it show that the limit and languages of
        // the previous answer are still in force.
        answer = ApiAnswer.Status(403);
        await licence.RefreshAsync();
        Assert.False(licence.IsValid());
        Assert.Equal(5, licence.GetCountOfProjectsLimitation());
        Assert.True(licence.ContainsLanguage(ProgrammingLanguageGroup.Java));

        // The language list is replaced, not merged: after this answer Java is no longer
        // contained.
        answer = ApiAnswer.Json(new { isValid = false, limitProjects = 2, languages = new[] { "DotNetCore" } });
        await licence.RefreshAsync();
        Assert.False(licence.IsValid());
        Assert.Equal(2, licence.GetCountOfProjectsLimitation());
        Assert.False(licence.ContainsLanguage(ProgrammingLanguageGroup.Java));

        // Every licensing request, the refused one included, carried the token the provider
        // currently holds.
        Assert.All(server.Requests.Where(x => x.Route == "GET api/licensing"),
            x => Assert.Equal("Bearer " + provider.CurrentToken, x.Authorization));
    }
}
