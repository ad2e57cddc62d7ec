/*
 * Checks report templates, report parameters, filter switches, statistics and virtual file systems
 * through the program's mapper. The filter fact shows separate boolean switches folding into flag
 * enums, and a model with nothing selected falling back to ReportFilter.Default.
 */
using AI.Domain.Issue;
using AI.Domain.Report;
using AI.Domain.Report.Enums;
using AI.Domain.Report.Filter;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.Statistic;
using AI.Enterprise.Contracts.Entities;
using AI.Enterprise.Contracts.Model.IssueStatistic;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.IssueStatistic.Results;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.User;
using AI.Enterprise.Models.Vfs;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS.Infrastructure;
using Xunit;

namespace Security.Tests.Mappings;

public class ReportProfileTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void TemplatesKeepWhatUpsertsMayNotSet()
    {
        var creator = Guid.NewGuid();
        var template = new ReportTemplate { IsReadOnly = true, UserCreatorId = creator, Type = ReportType.Html };
        // An upsert writes the trimmed name and the data onto the template but keeps Type,
        // IsReadOnly and UserCreatorId; the data is stored compressed, so the assert reads it back
        // through ReportTemplate.Unpack.
        _mapper.Map(new ReportTemplateUpsertModel { Name = " Weekly ", Data = "{{ issues }}", OutputFileName = "weekly.html" }, template);
        Assert.Equal(("Weekly", ReportType.Html, true, creator, "{{ issues }}"), (template.Name, template.Type, template.IsReadOnly, template.UserCreatorId, ReportTemplate.Unpack(template.CompressedData)));

        var id = Guid.NewGuid();
        // The creator id comes from the nested Creator model; when a later model has no Creator,
        // UserCreatorId keeps its earlier value.
        var mapped = _mapper.Map<ReportTemplate>(new ReportTemplateModel { Id = id, Name = "T", Creator = new UserModel { Id = creator } });
        Assert.Equal((id, creator), (mapped.Id, mapped.UserCreatorId));
        _mapper.Map(new ReportTemplateModel { Id = id, Name = "T2" }, mapped);
        Assert.Equal(("T2", creator), (mapped.Name, mapped.UserCreatorId));

        // SaveAsPath is not set from this model and stays null.
        var parameters = _mapper.Map<UserReportParameters>(new UserReportParametersModel { UseFilters = true, ReportTemplateId = id });
        Assert.Equal((true, id, null), (parameters.UseFilters, parameters.ReportTemplateId, parameters.SaveAsPath));
    }

    [Fact]
    public void FilterFlagsFoldIntoTheFilterOrFallBackToItsDefaults()
    {
        // Each With switch adds one flag: high alone gives FilterLevel.High, confirmed plus
        // rejected gives both status flags, and the two found-from switches together give
        // WebMethod | Hotspot.
        var filter = _mapper.Map<ReportFilter>(new UserReportFiltersModel
        {
            WithHighLevel = true, WithMediumLevel = false, WithLowLevel = false, WithPotentialLevel = false,
            WithConfirmedStatus = true, WithRejectedStatus = true,
            WithFoundFromRootFunction = true, WithFoundFromOther = true,
            WithFoundInCurrentScan = true, WithSuppressed = false, WithNonSuppressed = true,
            WithConditions = true, WithoutPlaceToFix = true, WithSuspected = false, WithOnlyFavorite = true,
            ScanModules = new[] { ScanModuleType.BlackBox, ScanModuleType.ScaNew }, Limit = 5,
            ByVulnerabilityTypes = new[] { "SQL Injection" },
        });
        Assert.Equal(FilterLevel.High, filter.IssueLevel);
        Assert.Equal(FilterConfirmationStatus.Confirmed | FilterConfirmationStatus.Rejected, filter.ConfirmationStatus);
        Assert.Equal(FilterScanMode.WebMethod | FilterScanMode.Hotspot, filter.ScanMode);
        // The current-scan switch, non-suppressed without suppressed, and the conditions switch
        // each pick a single value.
        Assert.Equal((FilterActualStatus.New, FilterSuppressStatus.Unsuppressed, FilterExploitationCondition.HasCondition), (filter.ActualStatus, filter.SuppressStatus, filter.ExploitationCondition));
        // The listed scan modules become source type flags, so BlackBox and ScaNew give BlackBox |
        // Sca.
        Assert.Equal(FilterSourceType.BlackBox | FilterSourceType.Sca, filter.SourceType);
        // Some switches are inverted: WithoutPlaceToFix true gives ByBestPlaceToFix false, and
        // WithSuspected false gives HideSuspected true.
        Assert.Equal((false, true, true, false, 5, "SQL Injection"), (filter.ByBestPlaceToFix, filter.HideSuspected, filter.ByFavorite, filter.HideSecondOrder, filter.Limit, filter.Types.Single()));
        // The state marks the levels as chosen separately but not the confirmation statuses, even
        // though both came from individual switches.
        Assert.True(filter.State.SelectAllLevelsSeparately);
        Assert.False(filter.State.SelectAllConfirmationStatusSeparately);

        // With no level selected and a limit of zero, every checked field equals
        // ReportFilter.Default, so the level is All and the levels are not marked as chosen
        // separately.
        var empty = _mapper.Map<ReportFilter>(new UserReportFiltersModel { WithHighLevel = false, Limit = 0 });
        var all = ReportFilter.Default;
        Assert.Equal((all.IssueLevel, all.ConfirmationStatus, all.ScanMode, all.SourceType, all.ActualStatus, all.Limit), (empty.IssueLevel, empty.ConfirmationStatus, empty.ScanMode, empty.SourceType, empty.ActualStatus, empty.Limit));
        Assert.Equal(FilterLevel.All, empty.IssueLevel);
        Assert.False(empty.State.SelectAllLevelsSeparately);
    }

    [Fact]
    public void StatisticsRenameTheirCountsAndRebuildThroughTheConstructor()
    {
        // The entity's count members, named by level, are read into the short High, Medium, Low,
        // Potential and Total members.
        var row = _mapper.Map<StatisticVulnStateRow>(new VulnerabilityStateEntity { HighLevelVulnerabilityCount = 1, MediumLevelVulnerabilityCount = 2, LowLevelVulnerabilityCount = 3, PotentialVulnerabilityCount = 4, TotalVulnerabilityCount = 10 });
        Assert.Equal((1, 2, 3, 4, 10), (row.High, row.Medium, row.Low, row.Potential, row.Total));
        var date = new DateTime(2024, 2, 2);
        var point = _mapper.Map<VulnerabilityTimeDistribResult>(new VulnerabilityTimeDistribEntity { HighLevelVulnerabilityCount = 7, ScanDate = date });
        Assert.Equal((7, date), (point.High, point.ScanDate));

        var model = new IssueStatisticModel { Id = Guid.NewGuid(), ScanResultId = Guid.NewGuid(), Class = IssueType.Vulnerability, Type = "XSS", Level = IssueLevel.High, Count = 3, IsSuppressed = true };
        // Every field of the statistic model survives the trip to the domain type, and Type
        // survives the trip back.
        var statistic = _mapper.Map<IssueStatistic>(model);
        Assert.Equal((model.Id, model.ScanResultId, IssueType.Vulnerability, "XSS", IssueLevel.High, 3, true), (statistic.Id, statistic.ScanResultId, statistic.Class, statistic.Type, statistic.Level, statistic.Count, statistic.IsSuppressed));
        Assert.Equal("XSS", _mapper.Map<IssueStatisticModel>(statistic).Type);
    }

    [Fact]
    public void VfsIsBuiltThroughItsConstructorFromTheMappedNodes()
    {
        var model = new VfsModel
        {
            Id = Guid.NewGuid(), RootNodePath = "/src",
            Nodes = new[] { new VfsNodeModel { RelativePath = "a.cs", PhysicalPath = "/src/a.cs" }, new VfsNodeModel { RelativePath = "b.cs", PhysicalPath = "/src/b.cs", IsRemoved = true } },
        };
        // Both nodes land in Nodes, but the removed one is indexed only by physical path in
        // PhysicalRemovedNodes and is absent from RelativeNodes.
        var vfs = _mapper.Map<Vfs>(model);
        Assert.Equal((model.Id, "/src", 2), (vfs.Id, vfs.RootNodePath, vfs.Nodes.Count));
        Assert.Equal(("/src/a.cs", "b.cs"), (vfs.RelativeNodes["a.cs"].PhysicalPath, vfs.PhysicalRemovedNodes["/src/b.cs"].RelativePath));
        Assert.False(vfs.RelativeNodes.ContainsKey("b.cs"));

        // Mapping back keeps the node order, so the removed node is last and still flagged.
        var back = _mapper.Map<VfsModel>(vfs);
        Assert.Equal(("/src", true), (back.RootNodePath, back.Nodes.Last().IsRemoved));
    }
}
