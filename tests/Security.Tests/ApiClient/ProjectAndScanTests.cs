/*
 * Checks that project, branch, scheduler and report calls send the routes, queries and bodies the
 * server expects, and that they read its answers back. Each test registers routes on a local
 * ApiListener and calls the clients with a signed-in provider. It then inspects the recorded
 * requests by position, so the order of calls matters: adding or moving a call shifts the indices
 * used at the end.
 */
using AI.Domain.Report.Enums;
using AI.Enterprise.API.Client;
using AI.Enterprise.API.Client.ScanScheduler;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.ScanScheduler;
using Messages.DataContracts.Enums;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Security.Tests.ApiClient;

/// <summary>
/// The calls of the agent's scan run: find or make the project, its settings and policies, the
/// working branch, start the scan, follow it, read its results and reports.
/// </summary>
public class ProjectAndScanTests
{
    [Fact]
    public async Task ProjectCallsReachTheServerInTheirForm()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        using var projects = new ProjectsApiClient(provider, NullLogger.Instance, server.Url);
        var projectId = Guid.NewGuid();
        var branchId = Guid.NewGuid();
        var scanResultId = Guid.NewGuid();
        // The name "my app" is sent with its space as '+', and the HTML-escaped name in the answer
        // must come back decoded as "my & app".
        server.On("GET api/projects/name/my+app", new { id = projectId, name = "my &amp; app" });
        server.On("POST api/projects/base", _ => ApiAnswer.Json(projectId));
        server.On($"GET api/projects/{projectId}/settings", new { projectName = "my app", sourceType = 0 });
        // A 204 with no body counts as success, so SavePoliciesRulesAsync returns true.
        server.On($"PUT api/projects/{projectId}/securityPolicies", _ => ApiAnswer.Status(204));
        server.On($"GET api/projects/{projectId}/branches/working", branchId);
        server.On($"GET api/projects/{projectId}/scanResults/{scanResultId}/progress", new { subStage = "parsing", value = 40 });
        server.On($"GET api/projects/{projectId}/scanResults/{scanResultId}/statistic", new { high = 2, medium = 1 });
        // The report type goes into the path by its enum name, and the locale goes into the query.
        server.On("GET api/reports/templates/PlainReport?localeId=en-US", new { name = "Plain", type = "PlainReport", data = "<html/>" });
        server.On("GET api/reports/userTemplates/mine?localeId=en-US", new { name = "mine", type = "Custom" });
        // A raw octet-stream answer that the client returns as a stream of its three bytes.
        server.On("POST api/reports/generate", _ => new ApiAnswer(200, new byte[] { 1, 2, 3 }, "application/octet-stream"));

        var project = await projects.GetProjectAsync("my app");
        Assert.Equal(projectId, project.Id);
        Assert.Equal("my & app", project.Name);
        Assert.Equal(projectId, await projects.CreateProjectWithBaseSettingsAsync(new BaseCreateProjectModel()));
        Assert.Equal("my app", (await projects.GetProjectSettingsAsync(projectId)).ProjectName);
        Assert.True(await projects.SavePoliciesRulesAsync(projectId, new SecurityPoliciesModel { CheckSecurityPolicyAccordance = true, SecurityPolicies = "[]" }));
        Assert.Equal(branchId, await projects.GetWorkingBranchAsync(projectId));
        Assert.Equal(40, (await projects.GetScanProgressAsync(projectId, scanResultId)).Value);
        Assert.Equal(2, (await projects.GetScanStatisticAsync(projectId, scanResultId)).High);
        Assert.Equal("<html/>", (await projects.GetReportTemplateByTypeAsync("en-US", ReportType.PlainReport)).Data);
        Assert.Equal("mine", (await projects.GetUserReportTemplateAsync("en-US", "mine")).Name);
        await using var report = await projects.GenerateReportAsync(new ReportGenerateModel { ProjectId = projectId, ScanResultId = scanResultId, LocaleId = "en-US" });
        Assert.Equal(3, report.Length);

        var requests = server.Requests.ToArray();
        Assert.All(requests, x => Assert.Equal("Bearer " + provider.CurrentToken, x.Authorization));
        // Index 1 is the create call, because the name lookup came first; an empty
        // BaseCreateProjectModel must go out as "{}".
        Assert.Equal("{}", requests[1].Text);
        // The policies body is found by its PUT method, since that is the only PUT in this test.
        Assert.Equal("[]", requests.Single(x => x.Route.StartsWith("PUT")).Json<SecurityPoliciesModel>().SecurityPolicies);
        // The generate request is the last one sent, and its body carries the scan result id.
        Assert.Equal(scanResultId, requests.Last().Json<ReportGenerateModel>().ScanResultId);
    }

    [Fact]
    public async Task BranchAndSchedulerCallsReachTheServerInTheirForm()
    {
        using var server = new ApiListener();
        var provider = await server.SignInAsync();
        using var branches = new BranchesClient(provider, NullLogger.Instance, server.Url);
        using var scheduler = new ScanSchedulerApiClient(provider, NullLogger.Instance, server.Url);
        var projectId = Guid.NewGuid();
        var branchId = Guid.NewGuid();
        var scanResultId = Guid.NewGuid();
        // Answers use camelCase fields, which the client reads into the Id and ProjectId of its
        // models.
        server.On($"GET api/branches/{branchId}/scanResults", new[] { new { id = scanResultId, projectId } });
        server.On($"GET api/branches/{branchId}/scanResults/last", new { id = scanResultId, projectId });
        server.On("GET api/scanAgents/hasActive", true);
        server.On($"POST api/scans/{projectId}/start", _ => ApiAnswer.Json(scanResultId));
        server.On($"POST api/scans/{scanResultId}/stop", _ => ApiAnswer.Status(200));

        Assert.Equal(scanResultId, (await branches.GetScanResultsAsync(branchId)).Single().Id);
        Assert.Equal(projectId, (await branches.GetLastScanResultAsync(branchId)).ProjectId);
        Assert.True(await scheduler.HasActiveAgentsAsync());
        var parameters = new[] { KeyValuePair.Create("incremental", "true") };
        Assert.Equal(scanResultId, await scheduler.StartScanAsync(projectId, (ScanType)1, parameters));
        // Stop goes to a route built from the scan result id, while its body holds the project id,
        // which requests[4] checks.
        Assert.True(await scheduler.StopScanAsync(projectId, scanResultId));

        var requests = server.Requests.ToArray();
        // The requests in order are scan results, last result, hasActive, start and stop, so index
        // 3 is the start call; its body carries the scan type and the extra parameters as
        // key-value pairs.
        var start = requests[3].Json<StartScanModel>();
        Assert.Equal((ScanType)1, start.ScanType);
        Assert.Equal("true", start.AdditionalParameters.Single().Value);
        Assert.Equal(projectId, requests[4].Json<Guid>());
    }
}
