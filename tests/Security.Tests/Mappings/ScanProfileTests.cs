/*
 * Checks the scan profiles of the program's AutoMapper configuration. It maps domain scan results,
 * agents, queue items, progress, light statistics and issue updates to the models the service
 * returns, and maps some of them back. One helper builds a scan result with distinct statistic
 * numbers, so each renamed counterpart can be matched to its source field. A second test sends a
 * result through the previous-version model and back.
 */
using AI.Domain.Initiator;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Domain.Scan.ScanIssue;
using AI.Domain.ScanScheduler;
using AI.Domain.Tags;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Progress;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Notifications.Messages.Issue;
using AutoMapper;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Issue;
using Xunit;
using Previous = AI.Enterprise.Models.PreviousVersion.ScanResult;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;
using ScanResult = Messages.DataContracts.ScanResult;

namespace Security.Tests.Mappings;

public class ScanProfileTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own mapper from the
    /// program's factory.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    /// <summary>
    /// Each statistic count differs (1, 2, 3, 4, 10, 50, 40, 6, 5), so a swapped mapping would
    /// fail. Whether `previous` is null decides `IsParentNode`.
    /// </summary>
    private static ScanResult Result(Guid? previous, ScanType type, Stage stage) => new()
    {
        Id = Guid.NewGuid(), BranchId = Guid.NewGuid(), PreviousScanResultId = previous, ScanType = type,
        Progress = new ScanProgress(stage, "sub", 30),
        Statistic = new ScanResultStatistic { HighLevelVulnerabilityCount = 1, MediumLevelVulnerabilityCount = 2, LowLevelVulnerabilityCount = 3, PotentialVulnerabilityCount = 4, TotalVulnerabilityCount = 10, TotalFileCount = 50, ScannedFileCount = 40, TotalUrlCount = 6, ScannedUrlCount = 5 },
        ScanEnvironment = new ScanEnvironment { InstallatorVersion = new ComponentVersion("Installer", "5.1") },
    };

    [Fact]
    public void ScanResultsAgentsAndQueueItemsMapAsTheServiceShowsThem()
    {
        var result = Result(null, ScanType.ChangeScan, Stage.Scanning);
        var model = _mapper.Map<ScanResultModel>(result);
        var s = model.Statistic;
        // The domain counts are renamed, for example `HighLevelVulnerabilityCount` becomes `High`
        // and `TotalFileCount` becomes `FilesTotal`.
        Assert.Equal((1, 2, 3, 4, 10, 50, 40, 6, 5), (s.High, s.Medium, s.Low, s.Potential, s.Total, s.FilesTotal, s.FilesScanned, s.UrlsTotal, s.UrlsScanned));
        Assert.Equal((Stage.Scanning, "sub", 30), (model.Progress.Stage, model.Progress.SubStage, model.Progress.Value));
        Assert.Equal(("Installer", "5.1"), (model.ScanEnvironment.InstallatorVersion.Type, model.ScanEnvironment.InstallatorVersion.Version));
        // A result with no previous scan is a parent node, and it has no delta to show.
        Assert.True(model.IsParentNode);
        Assert.Null(model.StatisticDelta);
        // Any previous scan id makes the result a child, whatever its stage; this line and the
        // next cover two different stages.
        Assert.False(_mapper.Map<ScanResultModel>(Result(Guid.NewGuid(), ScanType.ChangeScan, Stage.PolicyManagerRuleValidation)).IsParentNode);
        Assert.False(_mapper.Map<ScanResultModel>(Result(Guid.NewGuid(), ScanType.ChangeScan, Stage.Scanning)).IsParentNode);

        // Mapping the model back restores the total count and the installer version.
        var back = _mapper.Map<ScanResult>(model);
        Assert.Equal((10, "5.1"), (back.Statistic.TotalVulnerabilityCount, back.ScanEnvironment.InstallatorVersion.Version));
        var queued = _mapper.Map<ScanQueueItem>(model);
        // A queue item built from a model takes the model's ids as its scan result and branch ids,
        // and keeps 0 as its own id.
        Assert.Equal((model.Id, model.BranchId, 0L), (queued.ScanResultId, queued.BranchId, queued.Id));
        var queueModel = _mapper.Map<ScanQueueModel>(new ScanQueueItem { Id = 7, ScanResultId = model.Id, ScanType = ScanType.ChangeScan });
        // A queue item carries no project name, so the queue model's name stays null.
        Assert.Equal((7L, model.Id, ScanType.ChangeScan, null), (queueModel.Id, queueModel.ScanResultId, queueModel.ScanType, queueModel.ProjectName));

        // A null progress maps to null rather than to an empty model.
        Assert.Null(_mapper.Map<ScanProgressModel>((ScanProgress?)null));
        Assert.Equal(Stage.Done, _mapper.Map<ScanProgressModel>((ScanProgress?)ScanProgress.Done).Stage);
        // The stage text is trimmed and the value narrowed to a byte.
        var progress = _mapper.Map<ProgressModel>(new Messages.Common.Progress { Stage = " Fetching ", Value = 3 });
        Assert.Equal(("Fetching", (byte)3), (progress.Stage, progress.Value));

        var agent = new ScanAgentWithScanSource
        {
            Name = "agent-1", ProjectName = "Shop", BranchName = "main", Progress = new ScanProgress(Stage.Scanning, 10),
            Tags = new List<Tag> { new() { Type = TagType.Environment, Value = "prod" }, new() { Type = TagType.Operating_system, Value = "Linux" }, new() { Type = TagType.Operating_system, Value = "Windows" } },
        };
        // The operating system comes from the first operating-system tag, "Linux" and not
        // "Windows"; the environment tag is not used for it.
        var agentModel = _mapper.Map<ScanAgentModel>(agent);
        Assert.Equal(("agent-1", "Linux", "Shop", "main", 10), (agentModel.Name, agentModel.OperatingSystem, agentModel.ProjectName, agentModel.BranchName, agentModel.Progress.Value));
        var plain = _mapper.Map<ScanAgentModel>(new AI.Domain.ScanScheduler.ScanAgent { Name = "agent-2", ProjectId = Guid.NewGuid(), Tags = new List<Tag> { new() { Type = TagType.Operating_system, Value = "Mac" } } });
        // An agent without a scan source gets no project name and a null progress.
        Assert.Equal(("Mac", null, null), (plain.OperatingSystem, plain.ProjectName, plain.Progress));
        // the older agent with its project (ScanScheduler's profile) keeps its progress and the agent rules
        var older = _mapper.Map<ScanAgentModel>(new ScanAgentWithProject { ProjectName = "Shop", Progress = new ScanProgress(Stage.Scanning, 20), Tags = new List<Tag> { new() { Type = TagType.Operating_system, Value = "Linux" } } });
        Assert.Equal(("Linux", 20), (older.OperatingSystem, older.Progress.Value));

        var light = _mapper.Map<ScanStatisticLightModel>(new ScanStatisticLight { High = 2, Initiator = new InitiatorInfo { Type = InitiatorType.AccessToken, Name = "ci" } });
        Assert.Equal((2, InitiatorType.AccessToken, "ci"), (light.High, light.Initiator.Type, light.Initiator.Name));

        var issueId = Guid.NewGuid();
        // `ExploitUrl` is set but not checked; only the fields asserted below are pinned.
        var message = _mapper.Map<IssuesUpdatedMessage>(new IssuesUpdatedData
        {
            ProjectId = result.ProjectId, ScanResultId = result.Id,
            Issues = new[] { new IssueUpdateData { Id = issueId, Hash = "h1", IsFavorite = true, ExploitUrl = "http://x/", Exploit = "GET /" } },
        });
        // The mapped message gets a freshly generated, non-empty id.
        Assert.NotEqual(Guid.Empty, message.Id);
        Assert.Equal((result.Id, issueId, "h1", true, "GET /"), (message.ScanResultId, message.Issues.Single().Id, message.Issues.Single().Hash, message.Issues.Single().IsFavorite, message.Issues.Single().Exploit));
    }

    [Fact]
    public void PreviousScanResultsCarryTheSameFields()
    {
        var current = _mapper.Map<ScanResultModel>(Result(null, ScanType.ChangeScan, Stage.Done));
        // The previous-version model takes the same stage, totals and installer type, and mapping
        // it back keeps the potential count of 4.
        var previous = _mapper.Map<Previous.ScanResultModel>(current);
        Assert.Equal((current.Id, Stage.Done, 10, "Installer"), (previous.Id, previous.Progress.Stage, previous.Statistic.Total, previous.ScanEnvironment.InstallatorVersion.Type));
        Assert.Equal(4, _mapper.Map<ScanResultModel>(previous).Statistic.Potential);
    }
}
