/*
 * Checks how projects and branches are built from active scans, scan info and branch data, and
 * which members survive when a map writes onto an existing object. The branch fact chains three
 * maps onto the same model and entity, so each assert reflects all earlier steps.
 */
using AI.Domain.Branch;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using ExtendedScanStatisticModel = AI.Enterprise.Contracts.Model.ExtendedScanStatisticModel;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AutoMapper;
using Messages.DataContracts;
using Messages.DataContracts.SourcesSettings;
using Xunit;
using Project = AI.Enterprise.Security.Entities.Project;

namespace Security.Tests.Mappings;

public class ProjectProfileTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void ProjectsComeFromActiveScansAndScanInfoModels()
    {
        var scan = new ActiveScanItem("Shop", Guid.NewGuid(), Guid.NewGuid(), new ScanProgress(Stage.Scanning));
        var model = _mapper.Map<ProjectModel>(scan);
        // The scan gives the project its id and name; SettingsId comes out as Guid.Empty.
        Assert.Equal((scan.ProjectId, "Shop", Guid.Empty), (model.Id, model.Name, model.SettingsId));

        var project = new Project { FilePatterns = new[] { "*.cs" }, ProjectType = (ProjectType)1 };
        var lastScan = new DateTime(2024, 5, 6);
        // Mapping onto an existing project sets the name and takes LastScanDate from the nested
        // LastScan.Date, but leaves FilePatterns and ProjectType as they were.
        _mapper.Map(new ProjectWithScanInfoModel { Id = Guid.NewGuid(), Name = "Shop", LastScan = new ExtendedScanStatisticModel { Date = lastScan } }, project);
        Assert.Equal(("Shop", lastScan, "*.cs", (ProjectType)1), (project.Name, project.LastScanDate, project.FilePatterns.Single(), project.ProjectType));
        Assert.Equal("Shop", _mapper.Map<ProjectModel>(project).Name);

        var updater = _mapper.Map<UpdaterInfo>(new UpdaterInfoModel { TokenName = "ci", UserName = "alice" });
        Assert.Equal(("ci", "alice"), (updater.TokenName, updater.UserName));
    }

    [Fact]
    public void BranchesTakeOnlyThePartsThatArePresent()
    {
        var id = Guid.NewGuid();
        var model = new BranchModel { Id = id, Name = "main", Description = "kept", SourcesUpdater = new UpdaterInfoModel { UserName = "old" } };
        var changed = new DateTime(2024, 1, 1);
        // With Branch null the model's id, name and description keep their values, and with
        // Updater null the old updater stays; only the changing date is copied.
        _mapper.Map(new BranchWithSourcesSettings { SourcesSettings = new SourcesSettings { ChangingDate = changed } }, model);
        Assert.Equal((id, "main", "kept", changed, "old"), (model.Id, model.Name, model.Description, model.SourcesChangingDate, model.SourcesUpdater.UserName));

        var branchId = Guid.NewGuid();
        // Once a Branch and an Updater are present, they replace the id, the name and the
        // updater's user name.
        _mapper.Map(new BranchWithSourcesSettings
        {
            Branch = new Branch { Id = branchId, Name = "dev", Description = "d" },
            SourcesSettings = new SourcesSettings { Updater = new UpdaterInfo { UserName = "bob" } },
        }, model);
        Assert.Equal((branchId, "dev", "bob"), (model.Id, model.Name, model.SourcesUpdater.UserName));

        var created = new DateTime(2023, 3, 3);
        var projectId = Guid.NewGuid();
        var branch = new Branch { CreationDate = created, ProjectId = projectId, LastScanDate = created };
        // Mapping the model back onto a branch copies its id and name but keeps the entity's
        // CreationDate, ProjectId and LastScanDate.
        _mapper.Map(model, branch);
        Assert.Equal((branchId, "dev", created, projectId, created), (branch.Id, branch.Name, branch.CreationDate, branch.ProjectId, branch.LastScanDate));

        Assert.Equal((branchId, "dev"), (_mapper.Map<BranchLightModel>(branch).Id, _mapper.Map<BranchLightModel>(branch).Name));
        Assert.Equal(projectId, _mapper.Map<ProjectWithBranchCreationResultModel>(new ProjectWithBranchCreationResult { ProjectId = projectId }).ProjectId);
        Assert.Equal("x", _mapper.Map<BranchBase>(new BranchBaseModel { Name = "x" }).Name);
    }
}
