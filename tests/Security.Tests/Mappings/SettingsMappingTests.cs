/*
 * Checks settings maps: scan settings into telemetry, sources and global settings in both
 * directions, infrastructure maps for new projects, sorting and roles, and checkout and VCS
 * connection settings that keep only the credentials of the chosen sign-in type. Several facts
 * reuse one object across maps, so later asserts see the results of earlier ones, including maps
 * that write onto an existing target.
 */
using System;
using System.Collections.Generic;
using AI.Domain.Permission;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Configs;
using AI.Enterprise.Models.GlobalSettings;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.ProjectWizard.Source;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.GlobalSettings;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.SourcesSettings;
using Messages.DataContracts.SourcesSettings.Enums;
using Messages.DataContracts.Telemetry;
using Messages.DataContracts.VFS.Enums;
using Messages.Enterprise;
using Xunit;
using ContractsWizard = AI.Enterprise.Contracts.Model.ProjectWizard;
using CheckoutSettings = Messages.DataContracts.SourceControlSettings;

namespace Security.Tests.Mappings;

public class SettingsMappingTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void TelemetryTakesTheSwitchesAndTheJsaDotNetSettingsWithoutDotNet()
    {
        // Defaults are set first so the nested settings read below exist; DotNetSettings is then
        // cleared to show telemetry falling back to JsaDotNetSettings.
        var settings = ScanSettingsDefaults.SetDefaults(new ScanSettings());
        settings.CommonSettings.ProgrammingLanguages = ProgrammingLanguages.JsaDotNet;
        settings.CommonSettings.UseSastRules = true;
        settings.BlackBoxSettings = new BlackBoxSettings { SslCheck = true, ScanScope = (ScanScope)1 };
        settings.JavaSettings.JavaVersion = JavaVersions.v1_17;
        settings.DotNetSettings = null;
        settings.JsaDotNetSettings.ProjectType = DotNetProjectType.WebSite;

        // With JsaDotNet selected and no DotNetSettings, the telemetry's .NET project type comes
        // from JsaDotNetSettings, UseJsaAnalysis is true and PygrepSettings is still filled.
        var telemetry = _mapper.Map<ScanSettingsTelemetry>(settings);

        Assert.Equal((ProgrammingLanguages.JsaDotNet, true), (telemetry.CommonSettings.ProgrammingLanguages, telemetry.CommonSettings.UseSastRules));
        Assert.Equal((true, (ScanScope)1), (telemetry.BlackBoxSettings.SslCheck, telemetry.BlackBoxSettings.ScanScope));
        Assert.Equal(JavaVersions.v1_17, telemetry.JavaSettings.JavaVersion);
        Assert.True(telemetry.JavaScriptSettings.UseJsaAnalysis);
        Assert.Equal(DotNetProjectType.WebSite, telemetry.DotNetSettings.ProjectType);
        Assert.NotNull(telemetry.PygrepSettings);

        // Once DotNetSettings is present, its project type wins over the JsaDotNet one.
        settings.DotNetSettings = new DotNetSettings { ProjectType = DotNetProjectType.SolutionFile };
        Assert.Equal(DotNetProjectType.SolutionFile, _mapper.Map<ScanSettingsTelemetry>(settings).DotNetSettings.ProjectType);
    }

    [Fact]
    public void SourcesAndServerSettingsMapBothWays()
    {
        var sources = new SourcesSettings
        {
            ScanTargetName = "shop",
            ScanTarget = "/src/shop",
            LocalSourceType = (LocalSourceType)1,
            VcsBranch = "main",
            LangPercentDistribution = new Dictionary<ProgrammingLanguages, decimal> { [ProgrammingLanguages.Go] = 100 },
            ChangingDate = new DateTime(2026, 1, 2),
            Updater = new Messages.DataContracts.UpdaterInfo { Email = "a@shop.local" }
        };
        // The read model copies the language percentages and the nested updater along with the
        // plain fields.
        var read = _mapper.Map<SourcesSettingsModel>(sources);
        Assert.Equal(("shop", (LocalSourceType)1, "main", new DateTime(2026, 1, 2), "a@shop.local"),
            (read.ScanTargetName, read.LocalSourceType, read.VcsBranch, read.ChangingDate, read.Updater.Email));
        Assert.Equal(100, read.LangPercentDistribution[ProgrammingLanguages.Go]);
        // The update model carries the scan target path and maps back to SourcesSettings with it.
        var update = _mapper.Map<SourcesSettingsUpdateModel>(sources);
        Assert.Equal(("/src/shop", "main"), (update.ScanTarget, update.VcsBranch));
        Assert.Equal("/src/shop", _mapper.Map<SourcesSettings>(update).ScanTarget);

        // A flag not set on the source arrives as false on the model.
        var scan = _mapper.Map<GlobalScanSettingsModel>(new GlobalScanSettings { IgnoreLineNumbersOnDiff = true });
        Assert.Equal((true, false), (scan.IgnoreLineNumbersOnDiff, scan.IgnoreAdditionalConditionOnDiff));
        Assert.True(_mapper.Map<ProjectsSyncSettings>(new ProjectsSyncSettingsModel { EnableIssuesStateSync = true }).EnableIssuesStateSync);
        Assert.NotNull(_mapper.Map<ProxySettingsModel>(new ProxySettings()));
    }

    [Fact]
    public void InfrastructureMapsProjectsRolesAndNewProjects()
    {
        // The white box switches become the descriptor's static analysis and pattern matching
        // flags; SCA was never enabled and stays false, and the map back rebuilds the WhiteBox
        // model.
        var descriptor = _mapper.Map<CreatedProjectDescriptor>(new CreateProjectSettingsModel
        {
            Id = Guid.NewGuid(),
            Name = "Shop",
            Languages = new[] { LegacyProgrammingLanguageGroup.Java },
            WhiteBox = new WhiteBoxSettingsModel { StaticCodeAnalysisEnabled = true, PatternMatchingEnabled = true }
        });
        Assert.Equal(("Shop", LegacyProgrammingLanguageGroup.Java), (descriptor.Name, Assert.Single(descriptor.ProgrammingLanguages)));
        Assert.True(descriptor.SearchForStaticCodeAnalysisEnabled && descriptor.PatternMatchingEnabled && !descriptor.SearchWithScaEnabled);

        var project = _mapper.Map<CreateProjectSettingsModel>(descriptor);
        Assert.True(project.WhiteBox.StaticCodeAnalysisEnabled && project.WhiteBox.PatternMatchingEnabled);
        Assert.Equal(LegacyProgrammingLanguageGroup.Java, Assert.Single(project.Languages));

        // The list of legacy language groups folds into one ProgrammingLanguages flags value, so
        // Go and Php give Go | Php.
        var sorting = _mapper.Map<ProjectSortingOptionsModel>(new OrderingProjectParams
        {
            ProjectName = "Shop",
            Languages = new[] { LegacyProgrammingLanguageGroup.Go, LegacyProgrammingLanguageGroup.Php }
        });
        Assert.Equal(("Shop", ProgrammingLanguages.Go | ProgrammingLanguages.Php), (sorting.ProjectName, sorting.Languages));
        // A null source maps to null rather than to an empty model.
        Assert.Null(_mapper.Map<ProjectSortingOptionsModel>((OrderingProjectParams)null));

        var role = _mapper.Map<Role>(new RoleModel { Name = "Auditor", Permissions = new[] { PermissionType.ReadSystemProxySettings } });
        Assert.Equal(("Auditor", PermissionType.ReadSystemProxySettings), (role.Name, Assert.Single(role.Permissions)));
        Assert.Equal("Shop", _mapper.Map<RemoteProjectName>(new ProjectModel { Name = "Shop" }).Name);
    }

    [Fact]
    public void CheckoutSettingsTakeTheCredentialsOfTheirType()
    {
        var connection = new ContractsWizard.SourceControlConnectionSettingsModel
        {
            RepositoryUrl = " https://git.local/shop.git ",
            SourceControlCredentialsType = SourceControlCredentalsType.UserNamePassword,
            Login = "bob",
            Password = "pw",
            AuthenticationToken = "token"
        };
        // The URL is trimmed; for UserNamePassword the login and password are copied and the token
        // is ignored.
        var checkout = _mapper.Map<CheckoutSettings>(connection);
        Assert.Equal(("https://git.local/shop.git", "bob", "pw"), (checkout.RepositoryUrl, checkout.User, checkout.Password));

        // Switching to Token gives an empty User and puts the token into Password.
        connection.SourceControlCredentialsType = SourceControlCredentalsType.Token;
        connection.Password = null;
        checkout = _mapper.Map<CheckoutSettings>(connection);
        Assert.Equal(("", "token"), (checkout.User, checkout.Password));

        // This map writes onto the existing checkout: ProjectCollection goes to Catalog, each
        // string is trimmed, and the credentials from the previous map remain.
        _mapper.Map(new ContractsWizard.SourceControlSettingsModel { ProjectCollection = " Default ", Project = " Shop ", Branch = " dev ", IncludesSubmodules = true }, checkout);
        Assert.Equal(("Default", "Shop", "dev", true, "token"), (checkout.Catalog, checkout.Project, checkout.Branch, checkout.IncludeSubmodules, checkout.Password));

        // From a version control source, the scan target path becomes the repository URL and the
        // token becomes the password, with trailing spaces trimmed.
        var fromSource = _mapper.Map<CheckoutSettings>(new ContractsWizard.ProjectVersionControlSourceModel
        {
            ScanTargetPath = "https://git.local/shop.git ",
            BranchName = "main ",
            AuthenticationToken = "token"
        });
        Assert.Equal(("https://git.local/shop.git", "main", "token"), (fromSource.RepositoryUrl, fromSource.Branch, fromSource.Password));

        // The reverse map trims the branch name and sets SourceType to VersionControl.
        var source = _mapper.Map<ContractsWizard.ProjectVersionControlSourceModel>(new ContractsWizard.SourceControlSettingsModel { Branch = " dev ", Project = "Shop" });
        Assert.Equal(("dev", "Shop", SourceType.VersionControl), (source.BranchName, source.Project, source.SourceType));
    }

    [Fact]
    public void VcsConnectionsKeepOnlyTheSecretOfTheSignInMethod()
    {
        var connection = new SourceControlConnectionSettingsModel
        {
            RepositoryUrl = " https://git.local/shop.git ",
            SourceControlCredentialsType = SourceControlCredentialsType.Ssh,
            Login = "bob",
            Password = "pw",
            SshKey = "key"
        };
        // For Ssh only the key survives: User and Password become empty strings and
        // AzurePersonalAccessToken stays null.
        var settings = _mapper.Map<VcsConnectionSettings>(connection);
        Assert.Equal(("https://git.local/shop.git", "", "", "key", null), (settings.RepositoryUrl, settings.User, settings.Password, settings.SshKey, settings.AzurePersonalAccessToken));

        connection.SourceControlCredentialsType = SourceControlCredentialsType.Basic;
        // For Basic the login and password are copied, and SshKey is null even though the
        // connection still holds a key.
        settings = _mapper.Map<VcsConnectionSettings>(connection);
        Assert.Equal(("bob", "pw", null), (settings.User, settings.Password, settings.SshKey));

        // Mapping a target onto existing settings sets IncludeSubmodules; a second target without
        // TargetEnvironment leaves it true and keeps the user.
        _mapper.Map(new SourceControlTargetModel { TargetEnvironment = new SourceControlTargetEnvironmentModel { IncludesSubmodules = true } }, settings);
        _mapper.Map(new SourceControlTargetModel(), settings);
        Assert.True(settings.IncludeSubmodules);
        Assert.Equal("bob", settings.User);

        // A missing password becomes an empty string and the URL is trimmed.
        var fromModel = _mapper.Map<VcsConnectionSettings>(new VcsConnectionSettingsModel { RepositoryUrl = "https://git.local/x ", User = "bob" });
        Assert.Equal(("https://git.local/x", "bob", ""), (fromModel.RepositoryUrl, fromModel.User, fromModel.Password));
        // A target model also maps directly to a connection model, taking IncludeSubmodules from
        // its environment.
        Assert.True(_mapper.Map<VcsConnectionSettingsModel>(new SourceControlTargetModel { TargetEnvironment = new() { IncludesSubmodules = true } }).IncludeSubmodules);
    }
}
