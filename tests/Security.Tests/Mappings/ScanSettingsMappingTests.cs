/*
 * Checks how stored scan settings map to the project settings page, to the scan settings model and
 * back, and to the default and create models for new projects. `Stored()` builds one fully filled
 * settings object. Each test then changes only the fields that switch a mapping rule, such as the
 * source type, the credentials type, the AIOne scan type or a null repository type. The assertions
 * pin renames, flag-to-list conversions, percentages and defaults that the mapping profiles add or
 * drop.
 */
using System;
using System.Collections.Generic;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.VFS.Enums;
using Xunit;

namespace Security.Tests.Mappings;

public class ScanSettingsMappingTests
{
    /// <summary>
    /// Each test instance gets its own mapper from the program's factory, and `Stored()` gives each
    /// test a new object, so changes to one do not leak.
    /// </summary>
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    /// <summary>
    /// `SourceControlType` is the enum default here, not null; the repository fields are filled
    /// only in that case, as the null variant further down shows.
    /// </summary>
    private static ScanSettings Stored() => new()
    {
        Id = Guid.NewGuid(),
        Name = "Shop",
        CommonSettings = new CommonSettings
        {
            ProgrammingLanguages = ProgrammingLanguages.CSharp | ProgrammingLanguages.VbNet | ProgrammingLanguages.Java,
            ScanAppType = ScanAppType.Taint | ScanAppType.Web,
            SendEmailWithReportsAfterScan = true,
            StaticCodeAnalysisEnabled = true,
            SearchWithScaEnabled = true,
            IsBlackBoxScanEnabled = true,
            Site = "http://shop.local",
            JsaScriptingFolder = "scripts",
            ScanModules = new[] { ScanModuleType.MachineLearning },
            SourceSettings = new SourceSettings
            {
                SourceType = SourceType.VersionControl,
                SourceControlType = default(RepositoryType),
                VcsSettings = new SourceControlSettings
                {
                    RepositoryUrl = "https://git.local/shop.git",
                    User = "bob",
                    Password = "token-1",
                    Branch = "main",
                    SourceControlCredentialsType = SourceControlCredentialsType.PersonalAccessToken
                },
                LangPercentDistribution = new Dictionary<LegacyProgrammingLanguageGroup, decimal>
                {
                    [LegacyProgrammingLanguageGroup.NetCsharpVB] = 3, [LegacyProgrammingLanguageGroup.Java] = 1
                },
                UpdaterInfo = new UpdaterInfoModel { UserName = "alice" }
            }
        },
        PmTaintSettings = new PmTaintSettings { UseCustomPmRules = true, UsePmAnalysis = true, CustomParameters = "-pm" },
        DotNetSettings = new DotNetSettings { CustomParameters = "-net", UseEntryPointAnalysisMethod = true, SolutionFile = "Shop.sln" },
        JavaSettings = new JavaSettings { JavaParameters = "-Xmx1g", JavaVersion = JavaVersions.v1_17, CustomParameters = "-j" },
        BlackBoxSettings = new BlackBoxSettings
        {
            CustomHeaders = new List<string[]> { new[] { "X-Api", "1" } },
            ProxySettings = new BlackBoxProxySettings { IsEnabled = true, Username = "proxy", Password = "secret", Port = 3128 },
            Authentication = new BlackBoxAuthentication
            {
                AuthItem = new AuthenticationItem
                {
                    TestUrl = "http://shop.local/me",
                    Credentials = new AuthenticationCredentials
                    {
                        Type = AuthType.Http,
                        Login = new MappedAuthenticationObject { Value = "web" },
                        Password = new MappedAuthenticationObject { Value = "pw" }
                    }
                }
            }
        }
    };

    [Fact]
    public void StoredSettingsGiveTheProjectSettingsPage()
    {
        var model = _mapper.Map<ProjectSettingsModel>(Stored());

        Assert.Equal("Shop", model.ProjectName);
        // The `VbNet` flag gets its own `VisualBasic` group on this page, whereas the scan
        // settings model folds it into `NetCsharpVB`.
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.NetCsharpVB, LegacyProgrammingLanguageGroup.VisualBasic, LegacyProgrammingLanguageGroup.Java }, model.Languages);
        Assert.True(model.WhiteBoxSettings.StaticCodeAnalysisEnabled && model.WhiteBoxSettings.SearchWithScaEnabled);
        Assert.True(model.ReportAfterScan.Enabled);
        // A stored version-control source shows as `None` on the page, yet its repository, branch
        // and token still fill `VersionControlSource`.
        Assert.Equal(SourceType.None, model.SourceType);
        Assert.Equal("https://git.local/shop.git", model.VersionControlSource.ScanTargetPath);
        Assert.Equal("main", model.VersionControlSource.BranchName);
        // The password is shown as a token only because the credentials type is
        // `PersonalAccessToken`; with `Basic` it stays null.
        Assert.Equal("token-1", model.VersionControlSource.AuthenticationToken);
        Assert.Equal("-net", model.DotNetSettings.LaunchParameters);
        // `UseEntryPointAnalysisMethod` is shown under this name.
        Assert.True(model.DotNetSettings.UseAvailablePublicAndProtectedMethods);
        Assert.Equal(("-Xmx1g", JavaVersions.v1_17, "-j"), (model.JavaSettings.Parameters, model.JavaSettings.Version, model.JavaSettings.LaunchParameters));
        Assert.Equal("-pm", model.PmTaintSettings.LaunchParameters);
        // `UseCustomPmRules` and `UsePmAnalysis` land in two different sections of the page.
        Assert.True(model.CustomPmRules.IsEnabled && model.RulesFilterSettings.IsPathManipulationAnalysisEnabled);
        Assert.Equal("alice", model.SourceUpdateInfo.UpdaterInfo.UserName);
        Assert.Equal(new Dictionary<LegacyProgrammingLanguageGroup, decimal>
        {
            [LegacyProgrammingLanguageGroup.NetCsharpVB] = 75, [LegacyProgrammingLanguageGroup.Java] = 25
        }, model.LangPercentDistribution);

        // Local files: the source type is taken, and a password is no token for other credentials.
        var stored = Stored();
        // Only a `Folder` source type reaches the page unchanged, unlike `VersionControl` above.
        stored.CommonSettings.SourceSettings.SourceType = SourceType.Folder;
        stored.CommonSettings.SourceSettings.LocalFilesSettings = new LocalFilesSettings { ScanTargetName = "shop.zip", HidePathAndUser = true };
        stored.CommonSettings.SourceSettings.VcsSettings.SourceControlCredentialsType = SourceControlCredentialsType.Basic;
        model = _mapper.Map<ProjectSettingsModel>(stored);
        Assert.Equal(SourceType.Folder, model.SourceType);
        Assert.Equal("shop.zip", model.LocalFilesSource.ScanTargetName);
        Assert.True(model.HidePathAndUser);
        Assert.Null(model.VersionControlSource.AuthenticationToken);

        // Mapping the page back to PM taint settings keeps the custom rules, the PM analysis and
        // the parameters, but the taint flag comes back false even though the stored scan type had
        // `Taint`.
        var pmTaint = _mapper.Map<PmTaintSettings>(model);
        Assert.Equal((true, false, true, "-pm"), (pmTaint.UseCustomPmRules, pmTaint.UseTaintAnalysis, pmTaint.UsePmAnalysis, pmTaint.CustomParameters));
    }

    [Fact]
    public void StoredSettingsAndTheScanSettingsModelMapBothWays()
    {
        var model = _mapper.Map<ScanSettingsModel>(Stored());

        // Here C# and VB.NET become the single `NetCsharpVB` group, so only two groups appear.
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.NetCsharpVB, LegacyProgrammingLanguageGroup.Java }, model.ProgrammingLanguages);
        // The folder is dropped because the stored scan type lacks `AIOne`; adding that flag below
        // brings "scripts" back.
        Assert.Null(model.JsaScriptingFolder); // no JavaScript analysis engine
        Assert.Equal("http://shop.local", model.BlackBoxSettings.Site);
        // Each custom header array of name and value becomes one key-value pair.
        Assert.Equal(("X-Api", "1"), (Assert.Single(model.BlackBoxSettings.AdditionalHttpHeaders).Key, Assert.Single(model.BlackBoxSettings.AdditionalHttpHeaders).Value));
        Assert.Equal((true, "proxy", 3128), (model.BlackBoxSettings.ProxySettings.IsActive, model.BlackBoxSettings.ProxySettings.Login, model.BlackBoxSettings.ProxySettings.Port));
        // An enabled proxy counts as active with a host alone, without a login.
        Assert.True(_mapper.Map<BlackBoxProxySettingsModel>(new BlackBoxProxySettings { IsEnabled = true, Host = "proxy.local", Port = 3128 }).IsActive); // no login needed
        // The password credentials become the HTTP authentication section, and the test URL
        // becomes its validation address.
        Assert.Equal(AuthType.Http, model.BlackBoxSettings.Authentication.Type);
        Assert.Equal(("web", "http://shop.local/me"), (model.BlackBoxSettings.Authentication.Http.Login, model.BlackBoxSettings.Authentication.Http.ValidationAddress));
        Assert.Equal(("https://git.local/shop.git", "main"), (model.SourceSettings.VcsSettings.RepositoryUrl, model.SourceSettings.VcsSettings.Branch));
        Assert.True(model.PmTaintSettings.UseCustomPmRules);

        var stored = Stored();
        stored.CommonSettings.ScanAppType |= ScanAppType.AIOne;
        // With a null repository type, the repository URL is not carried into the model.
        stored.CommonSettings.SourceSettings.SourceControlType = null;
        var withJsa = _mapper.Map<ScanSettingsModel>(stored);
        Assert.Equal("scripts", withJsa.JsaScriptingFolder);
        Assert.Null(withJsa.SourceSettings.VcsSettings.RepositoryUrl);

        // The modules replace the stored scan type on the way back, so the result below is
        // `Cxaudit` alone rather than the stored `Taint | Web`.
        model.ScanModules = new[] { ScanModuleType.MachineLearning, ScanModuleType.TaintAnalysis };
        var back = _mapper.Map<ScanSettings>(model);
        Assert.Equal(ScanAppType.Cxaudit, back.CommonSettings.ScanAppType);
        // The `NetCsharpVB` group expands back into both the C# and the VB.NET flags.
        Assert.Equal(ProgrammingLanguages.CSharp | ProgrammingLanguages.VbNet | ProgrammingLanguages.Java, back.CommonSettings.ProgrammingLanguages);
        // The model has no folder, since AIOne was off, so mapping back fills this fixed default.
        Assert.Equal(@".\Scripting\JSAScripts", back.CommonSettings.JsaScriptingFolder);
        // With `TaintAnalysis` now among the modules, taint analysis comes back on, while the
        // stored PM analysis comes back off.
        Assert.Equal((true, false, true), (back.PmTaintSettings.UseTaintAnalysis, back.PmTaintSettings.UsePmAnalysis, back.PmTaintSettings.UseCustomPmRules));
        Assert.Equal(new[] { "X-Api", "1" }, Assert.Single(back.BlackBoxSettings.CustomHeaders));
        Assert.Equal((true, "proxy", "web"), (back.BlackBoxSettings.ProxySettings.IsEnabled, back.BlackBoxSettings.ProxySettings.Username, back.BlackBoxSettings.Authentication.AuthItem.Credentials.Login.Value));
        Assert.Equal("-net", back.DotNetSettings.CustomParameters);
        // The percentage of 75 is kept as the stored weight, not turned back into 3.
        Assert.Equal(75, back.CommonSettings.SourceSettings.LangPercentDistribution[LegacyProgrammingLanguageGroup.NetCsharpVB]);

        withJsa.JsaScriptingFolder = "own";
        // A folder set on the model wins over the default.
        Assert.Equal("own", _mapper.Map<ScanSettings>(withJsa).CommonSettings.JsaScriptingFolder);
    }

    [Fact]
    public void NewProjectsStartFromTheDefaultSettings()
    {
        // Default settings for a new project take the stored options but clear whatever names one
        // project.
        var model = _mapper.Map<DefaultProjectSettingsModel>(Stored());

        // The id, name and project URL are cleared.
        Assert.Equal((Guid.Empty, null, null), (model.Id, model.Name, model.ProjectUrl));
        Assert.True(model.BlackBoxEnabled);
        // The black-box switch is kept, but the site is cleared.
        Assert.Null(model.BlackBox.Site);
        Assert.Contains(LegacyProgrammingLanguageGroup.Java, model.Languages);
        // The language weights still come out as percentages.
        Assert.Equal(25, model.LangPercentDistribution[LegacyProgrammingLanguageGroup.Java]);

        var created = _mapper.Map<ScanSettings>(new CreateProjectSettingsModel
        {
            Name = "New",
            SourceControlSettings = new SourceControlConnectionSettingsModel { Login = "carol" },
            ReportEmailRecipients = new[] { "a@shop.local" }
        });
        // The source control login becomes the scope.
        Assert.Equal("carol", created.CommonSettings.Scope);
        Assert.True(created.CommonSettings.SendEmailWithReportsAfterScan);
        // `HasFlag` with two flags is true only when both are set, so a new project gets Go and
        // PYGREP together.
        Assert.True(created.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Go | ProgrammingLanguages.PYGREP));
        // An empty recipient list turns the report e-mail off, while one recipient turned it on.
        Assert.False(_mapper.Map<ScanSettings>(new CreateProjectSettingsModel { ReportEmailRecipients = [] }).CommonSettings.SendEmailWithReportsAfterScan);

        // A black-box model alone yields full scan settings; its active flag and site go into the
        // common settings.
        var blackBox = _mapper.Map<ScanSettings>(new BlackBoxSettingsModel
        {
            IsActive = true,
            Site = "http://shop.local",
            Authentication = new BlackBoxAuthenticationFullModel { Type = AuthType.Cookie }
        });
        Assert.True(blackBox.CommonSettings.IsBlackBoxScanEnabled);
        Assert.Equal("http://shop.local", blackBox.CommonSettings.Site);
        Assert.Equal(AuthType.Cookie, blackBox.BlackBoxSettings.Authentication.AuthItem.Credentials.Type);
    }
}
