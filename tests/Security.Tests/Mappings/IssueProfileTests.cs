/*
 * Checks the AutoMapper maps between scan issues of each kind and the API's vulnerability models:
 * code analysis, black box, pattern rule, fingerprint and SCA issues. All maps use the mapper from
 * AiprojSettingsFileMapper.Create. The full model flattens fields the issue keeps on its nested
 * VulnerableCode. It also swaps the identifiers, so the issue's Id is the model's Hash and its
 * InternalId the model's Id. The last test covers the smaller update and bulk-change messages
 * built from issues and API models.
 */
using AI.Domain.Issue;
using AI.Domain.IssueTracker;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.UpdateIssue;
using AutoMapper;
using Messages.DataContracts;
using Messages.DataContracts.Description.Common;
using Messages.DataContracts.Issue;
using Messages.DataContracts.Issue.Sca;
using Xunit;

namespace Security.Tests.Mappings;

public class IssueProfileTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void IssuesOfEachKindBecomeTheFullModelAndComeBack()
    {
        var internalId = Guid.NewGuid();
        // The vulnerable code is shared by several issues below. Its Condition is a single space
        // to show how blanks are mapped, and its Place becomes the fix place of the black-box
        // issue.
        var code = new IssueVulnerability
        {
            ScanModule = ScanModuleType.TaintAnalysis, Function = "find()", ScanMode = "fast", Language = ProgrammingLanguage.Java,
            RequestExploit = "GET /find?q='", Condition = " ", Place = new TextSegment { Text = "query(q)", Type = "Entry" },
        };
        // Declared as IssueBase, so the map is chosen from the runtime type.
        IssueBase issue = new IssueVulnerability
        {
            Id = "hash1", InternalId = internalId, IsFavorite = true, Type = "SQL Injection", VulnerableCode = code,
            Exploit = new IssueExploitData { Url = "http://shop/find", Text = "GET /find?q='" },
            BestPlaceToFix = new IssueVulnerability { Place = new TextSegment { Text = "sanitize(q)", Type = "Fix" } },
            JiraTicketLink = new JiraTicketLink(Guid.NewGuid()) { ProjectId = "SHOP" },
        };

        // the base map hands the issue to the map of its own kind
        var model = _mapper.Map<VulnerabilityFullModel>(issue);
        // The identifiers swap: the issue's InternalId becomes the model's Id and its Id becomes
        // Hash.
        Assert.Equal((internalId, "hash1", true, "SQL Injection", "SHOP"), (model.Id, model.Hash, model.IsFavorite, model.Type, model.JiraTicketLink.ProjectId));
        // These four values come from VulnerableCode, not from the issue itself.
        Assert.Equal((ScanModuleType.TaintAnalysis, "find()", "fast", ProgrammingLanguage.Java), (model.ScanModule, model.Function, model.ScanMode, model.Language));
        // The blank Condition arrives as an empty string, and BestPlaceToFix is flattened from its
        // nested Place.
        Assert.Equal(("GET /find?q='", "", "sanitize(q)", "Fix"), (model.VulnerableCode.RequestExploit, model.VulnerableCode.Condition, model.BestPlaceToFix.Text, model.BestPlaceToFix.Type));

        var back = _mapper.Map<IssueVulnerability>(model);
        // The way back swaps the identifiers again and rebuilds the exploit and the nested fix
        // place.
        Assert.Equal(("hash1", internalId, "GET /find?q='", "sanitize(q)", "Fix"), (back.Id, back.InternalId, back.Exploit.Text, back.BestPlaceToFix.Place.Text, back.BestPlaceToFix.Type));
        // the base type comes back as a code-analysis issue of no particular kind
        var plain = _mapper.Map<IssueBase>(model);
        // Mapping to the abstract base gives an IssueStaticBase with both identifiers restored.
        Assert.Equal((typeof(IssueStaticBase), "hash1", internalId), (plain.GetType(), plain.Id, plain.InternalId));

        // This issue has no BestPlaceToFix, so the model's fix place is taken from the vulnerable
        // code's Place.
        var blackBox = _mapper.Map<VulnerabilityFullModel>((IssueBase)new IssueBlackBox { Id = "hash2", BlackBox = "HTTP 500", VulnerableCode = code });
        Assert.Equal(("hash2", "HTTP 500", "find()", "query(q)"), (blackBox.Hash, blackBox.BlackBox, blackBox.Function, blackBox.BestPlaceToFix.Text));

        // Pattern-rule data sits on VulnerableCode.Pygrep in the model and is flattened onto
        // IssuePygrep on the way back.
        var pygrep = _mapper.Map<VulnerabilityFullModel>(new IssuePygrep { VulnerableCode = new IssueVulnerability { Pygrep = new PygrepVulnerabilityModel { TargetRule = "no-eval", Recommendation = "avoid eval", MetaVars = new[] { new MetaVarModel() } } } });
        var pygrepBack = _mapper.Map<IssuePygrep>(pygrep);
        Assert.Equal(("no-eval", "avoid eval", 1), (pygrepBack.TargetRule, pygrepBack.Recommendation, pygrepBack.MetaVars.Count));

        // The model's VulnerableComponent is flattened into the fingerprint's component fields.
        var fingerprint = _mapper.Map<IssueFingerprint>(new VulnerabilityFullModel { VulnerableComponent = new VulnerableComponentModel { Name = "jquery", Version = "1.8", FingerprintIds = new[] { "fp1" } } });
        Assert.Equal(("jquery", "1.8", "fp1"), (fingerprint.ComponentName, fingerprint.ComponentVersion, fingerprint.FingerprintIds.Single()));

        // The list model also reads its fields from VulnerableCode.
        var listed = _mapper.Map<VulnerabilityModel>(new IssueBaseInfo { VulnerableCode = new IssueVulnerability { VulnerableValue = "q", Type = "XSS", HasAdditionalConditions = true } });
        Assert.Equal(("q", "XSS", true), (listed.VulnerableValue, listed.Type, listed.HasAdditionalConditions));
    }

    [Fact]
    public void ScaComponentsAndTheirAdvisoriesAreFlattenedOntoTheIssues()
    {
        var model = new VulnerabilityFullModel
        {
            Hash = "hash3",
            VulnerableScaComponent = new VulnerableScaComponentModel
            {
                Name = "log4j-core", Version = "2.14.1", RelativeFilePath = "pom.xml", IgnoreLineNumbersOnDiff = true,
                Place = new CodeChunkModel { Text = "Logger.info(x)" }, Chunks = new[] { new CodeChunkModel { Text = "main()" } },
                Cvss = new[] { new PtOsvModel { Summary = "RCE", Sources = new[] { "CVE-2021-44228" }, CvssItems = new[] { new CvssModel { BaseScore = "9.96", BaseVector = "AV:N" } } } },
            },
        };

        // The SCA component's Place becomes the entry point, its Chunks the stack trace, and each
        // advisory's Sources become Aliases.
        var sca = _mapper.Map<IssueSca>(model);
        Assert.Equal(("hash3", "log4j-core", "2.14.1", "pom.xml", true), (sca.Id, sca.ComponentName, sca.ComponentVersion, sca.RelativeFilePath, sca.IgnoreLineNumbersOnDiff));
        // Scores are parsed from text and rounded to one decimal, so "9.96" gives 10.
        Assert.Equal(("Logger.info(x)", "main()", "CVE-2021-44228", 10f, "AV:N"), (sca.EntryPoint.Text, sca.StackTrace.Single().Text, sca.PtOsvs.Single().Aliases.Single(), sca.PtOsvs.Single().Cvss.Single().Score, sca.PtOsvs.Single().Cvss.Single().Vector));
        // the component's fingerprints are set after the map, an empty list when it has none
        Assert.Empty(sca.FingerprintIds);
        // Fingerprints are set from the component after the map, so adding one here shows up in
        // the next map.
        model.VulnerableScaComponent.FingerprintIds = new[] { "fp2" };
        Assert.Equal("fp2", _mapper.Map<IssueFingerprintSca>(model).FingerprintIds.Single());

        // Going the other way, the details are trimmed into DescriptionMarkdown, references become
        // Sources and the score is written as text with one decimal.
        var advisory = _mapper.Map<PtOsvModel>(new PtOsvData
        {
            Summary = "RCE", Details = "\n  Lookup\tof JNDI \n", References = new[] { "https://logging.apache.org" },
            Cvss = new[] { new ScaCvssData { Level = IssueLevel.High, Score = 7.25f, Vector = "AV:N" } },
        });
        // 7.25 is written as "7.3", so halves round up and not to even; the tab inside the details
        // survives the trim.
        Assert.Equal(("Lookup\tof JNDI", "https://logging.apache.org", IssueLevel.High, "7.3"), (advisory.DescriptionMarkdown, advisory.Sources.Single(), advisory.CvssItems.Single().Severity, advisory.CvssItems.Single().BaseScore));
        // An SCA issue's Type and component are read from its VulnerableCode.
        var found = _mapper.Map<VulnerabilityFullModel>(new IssueSca { VulnerableCode = new IssueVulnerability { Type = "SCA", VulnerableScaComponent = model.VulnerableScaComponent } });
        Assert.Equal(("SCA", "log4j-core"), (found.Type, found.VulnerableScaComponent.Name));
    }

    [Fact]
    public void UpdatesOfIssuesCarryTheRowTheHashAndTheExploit()
    {
        var internalId = Guid.NewGuid();
        // Update data swaps identifiers like the full model and splits the exploit into ExploitUrl
        // and the exploit text.
        var update = _mapper.Map<IssueUpdateData>(new IssueVulnerability { Id = "hash4", InternalId = internalId, IsFavorite = true, Exploit = new IssueExploitData { Url = "http://shop/x", Text = "POST /x" } });
        Assert.Equal((internalId, "hash4", true, "http://shop/x", "POST /x"), (update.Id, update.Hash, update.IsFavorite, update.ExploitUrl, update.Exploit));
        // An issue with no exploit gives a null ExploitUrl instead of throwing.
        Assert.Null(_mapper.Map<IssueUpdateData>(new IssueWeakness()).ExploitUrl);

        var exploit = _mapper.Map<IssueExploitDataModel>(new IssueExploitData { Url = "http://shop/x", Text = "POST /x" });
        Assert.Equal(("http://shop/x", "POST /x"), (exploit.ExploitUrl, exploit.Exploit));

        var ids = new[] { Guid.NewGuid() };
        // Bulk-change models carry their issue ids and comment or flag unchanged.
        var approval = _mapper.Map<ChangeIssuesApprovalState>(new ChangeIssuesApprovalStateModel { IssueIds = ids, Comment = "checked" });
        Assert.Equal((ids[0], "checked"), (approval.IssueIds.Single(), approval.Comment));
        var favorite = _mapper.Map<ChangeIssuesFavorite>(new ChangeIssuesFavoriteModel { IssueIds = ids, IsFavorite = true });
        Assert.Equal((ids[0], true), (favorite.IssueIds.Single(), favorite.IsFavorite));
        Assert.Equal("http://shop/y", _mapper.Map<UpdateIssueExploitModel>(new UpdateIssueExploit { ExploitUrl = "http://shop/y" }).ExploitUrl);
        // The state value is not checked; only the dictionary key and the scan result id are.
        var byHash = _mapper.Map<ChangeIssuesApprovalStateByHashId>(new AI.Enterprise.Contracts.Model.ChangeIssuesApprovalStateByHashIdModel { IssuesStates = new Dictionary<string, IssueApprovalState> { ["hash4"] = default }, ScanResultId = internalId });
        Assert.Equal(("hash4", internalId), (byHash.IssuesStates.Single().Key, byHash.ScanResultId));
    }
}
