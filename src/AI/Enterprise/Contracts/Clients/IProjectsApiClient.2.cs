using AI.Domain.Initiator;
using AI.Domain.Report.Enums;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Models.Configs;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Mailing;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.Scan;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Lifetime;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.Tags;
using AI.Enterprise.Models.UpdateScanResults;
using Messages.DataContracts;
using Messages.DataContracts.Issue;
using Messages.DataContracts.PmTaint;
using VulnerabilityModel = AI.Enterprise.Models.Issue.VulnerabilityModel;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for projects service.
/// </summary>
public interface IProjectsApiClient
{
    /// <summary>
    /// Get user report template by locale and name.
    /// </summary>
    /// <param name="localeId">Locale id.</param>
    /// <param name="name">Report template name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<ReportTemplateModel> GetUserReportTemplateAsync(
        string localeId,
        string name,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Exclude usage of lifetime from project scan settings.
    /// </summary>
    /// <param name="id">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task ExcludeLifetimeAsync(
        Guid id,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Register activity in scan lifetime module.
    /// </summary>
    /// <param name="data">Data about detected application.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>If change was applied.</returns>
    Task<bool> ApplyLifetimeAsync(
        ActivityDataModel data,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Register activity in scan lifetime module.
    /// </summary>
    /// <param name="data">Data about detected application.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>If change was applied.</returns>
    Task<bool> RegisterLifetimeAsync(
        ActivityDataModel data,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get projects.
    /// </summary>
    /// <param name="withoutDetails">Indicates if projects should not include details.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>List of projects.</returns>
    Task<IReadOnlyCollection<ProjectModel>> GetProjectsAsync(
        bool withoutDetails = false,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get project with stage and scan state.
    /// </summary>
    /// <param name="projectId">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>Project with scan information.</returns>
    Task<ProjectWithScanInfoModel> GetExtendedProjectAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Get project.
    /// </summary>
    /// <param name="projectId">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>Project.</returns>
    Task<ProjectModel> GetProjectAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Indicates if project source is vfs.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>True if project source is vfs.</returns>
    Task<ProjectType> GetProjectTypeAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Get draft projects.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>List of projects.</returns>
    Task<IReadOnlyCollection<ProjectModel>> GetDraftProjectsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get project ids which weren't changes and weren't scans more than some days.
    /// </summary>
    /// <param name="expirationInterval">Expiration interval.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Project ids.</returns>
    Task<IReadOnlyCollection<Guid>> GetDraftProjectIdsAsync(
        int expirationInterval,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get ids of projects which was deleted, not scanned, empty and not use in any scan queue.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>List given ids.</returns>
    Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Gets projects that have been deleted, have had no scans, have not been modified for a specified number of days, and are not used in any scan queue.
    /// </summary>
    /// <param name="expirationInterval">Expiration interval.</param>
    /// <param name="wereScanned">True, if scans were performed.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>List of project ids satisfying criteria.</returns>
    Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(
        int expirationInterval,
        bool wereScanned,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get project.
    /// </summary>
    /// <param name="name">Project name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Project.</returns>
    Task<ProjectModel> GetProjectAsync(
        string name,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get projects count.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Projects count.</returns>
    Task<int> GetProjectsCountAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Create project.
    /// </summary>
    /// <param name="settings">Settings.</param>
    /// <param name="isTemp">Is temp project.</param>
    /// <param name="authToken">Auth token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Id.</returns>
    Task<Guid> CreateProjectAsync(
        ProjectSettingsUpdatedModel settings,
        bool isTemp = false,
        string? authToken = null,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Create project with minimal settings.
    /// </summary>
    /// <param name="settings">Settings.</param>
    /// <param name="isTemp">Is temp project.</param>
    /// <param name="authToken">Auth token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Id.</returns>
    Task<Guid> CreateProjectWithBaseSettingsAsync(
        CreateProjectSettingsModel settings,
        bool isTemp = false,
        string? authToken = null,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Create project with extended project settings.
    /// </summary>
    /// <param name="settings">Settings.</param>
    /// <param name="authToken">Auth token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Id.</returns>
    Task<Guid> CreateProjectWithExtendedSettingsAsync(
        ExtendedProjectSettingsModel settings,
        string? authToken = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Update project tags.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="tags">Tags.</param>
    /// <param name="authToken">Auth token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UpdateProjectTagsAsync(
        Guid projectId,
        IReadOnlyCollection<TagModel> tags,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Update project settings.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="authToken">Auth token.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<bool> UpdateProjectSettingsAsync(
        Guid projectId,
        ProjectSettingsUpdatedModel settings,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Update project settings with extended configs.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="authToken">Auth token.</param>
    Task<bool> UpdateProjectSettingsWithExtendedModelAsync(
        Guid projectId,
        ExtendedProjectSettingsModel settings,
        CancellationToken cancellationToken = default,
        string? authToken = null);

    /// <summary>
    /// Update project black box settings.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Auth token.</param>
    Task<bool> UpdateProjectBlackBoxSettingsAsync(
        Guid projectId,
        BlackBoxSettingsModel settings,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Get node proper path by path in vfs.
    /// </summary>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="nodePath">Node path.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Node proper path.</returns>
    Task<string> GetVfsPhysicalPathByNodePathAsync(
        Guid scanResultId,
        string nodePath,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get scan settings for given project.
    /// </summary>
    /// <param name="projectId">Id.</param>
    /// <param name="scanSettingsId">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>Scan settings.</returns>
    Task<ScanSettingsModel> GetScanSettingsAsync(
        Guid projectId,
        Guid scanSettingsId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Get settings of project.
    /// </summary>
    /// <param name="projectId">Id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>Settings.</returns>
    Task<ProjectSettingsModel> GetProjectSettingsAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Delete project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if project was deleted.</returns>
    Task<bool> DeleteProjectAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get report templates.
    /// </summary>
    /// <param name="localeId">Locale.</param>
    /// <param name="withContent">If need to get template content.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyCollection<ReportTemplateModel>> GetReportTemplatesAsync(
        string localeId,
        bool withContent = true,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Start generate report.
    /// </summary>
    /// <param name="model">Generate model.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Report.</returns>
    Task<Stream> GenerateReportAsync(
        ReportGenerateModel model,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get mail profiles.
    /// </summary>
    /// <param name="mailProfileId">Mail profile id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<MailProfileModel> GetMailProfileAsync(
        Guid mailProfileId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get global scan settings.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Global scan settings.</returns>
    Task<GlobalScanSettingsModel> GetGlobalScanSettingsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to get mail profile by name.
    /// </summary>
    /// <param name="mailProfileName">Profile name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Model.</returns>
    Task<MailProfileModel> GetMailProfileByNameAsync(
        string mailProfileName,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to receive information on security rules.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<SecurityPoliciesModel> GetPoliciesRulesAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to save information on security rules policies.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="policies">Policies model.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<bool> SavePoliciesRulesAsync(
        Guid projectId,
        SecurityPoliciesModel policies,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to save information on analysis rules.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="analysisRules">Analysis rules.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<bool> SaveAnalysisRulesAsync(
        Guid projectId,
        AnalysisRulesModel analysisRules,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to get PmTaint rules.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyCollection<PmRule>> GetPmRulesAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get report parameters.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Parameters.</returns>
    Task<UserReportParametersModel> GetReportParametersAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get Report template by report type.
    /// </summary>
    /// <param name="localeId">Locale.</param>
    /// <param name="reportType">Report type.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<ReportTemplateModel> GetReportTemplateByTypeAsync(
        string localeId,
        ReportType reportType,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Actualize base project settings like source path, exclusion paths, binary paths and view options.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="model">Model with base project settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Auth token.</param>
    /// <returns>Does project have to update source or not.</returns>
    Task<bool> ActualizeProjectSettingsBySourceAsync(
        Guid projectId,
        ActualizeProjectSettingsBySourceModel model,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Get default project settings.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<DefaultProjectSettingsModel> GetDefaultSettingsAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Method to complete configuration.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="projectSettings">Project settings.</param>
    /// <param name="projectType">Project type (by default Filesystem).</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<bool> CompleteConfigurationAsync(
        Guid projectId,
        CreateProjectSettingsModel projectSettings,
        ProjectType projectType,
        CancellationToken cancellationToken);

    /// <summary>
    /// Upload artifacts.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanArtifactsModel">Scan artifacts model.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<bool> UploadProjectScanArtifactsAsync(
        Guid projectId,
        ScanArtifactsModel scanArtifactsModel,
        CancellationToken cancellationToken);

    /// <summary>
    /// Get scan results.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyCollection<ScanResultModel>> GetScanResultsAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get issues.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyCollection<VulnerabilityModel>> GetIssuesAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get full issues.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyCollection<VulnerabilityFullModel>> GetFullIssuesAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get issue.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<VulnerabilityFullModel> GetIssueAsync(
        Guid projectId,
        Guid issueId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get issue hash.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<string> GetIssueHashAsync(
        Guid projectId,
        Guid issueId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get issue hash.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueIds">Issue id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IReadOnlyDictionary<Guid, string>> GetIssuesHashAsync(
        Guid projectId,
        IReadOnlyCollection<Guid> issueIds,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get issue record htmls.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="localeId">Locale id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<IssueResourcesModel> GetIssueResourceAsync(
        Guid projectId,
        Guid issueId,
        string localeId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get correct name for new project.
    /// </summary>
    /// <param name="initialName">Initial name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<string> GetCorrectNameForNewProjectAsync(
        string initialName,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Checks if a project with the specified name exists.
    /// </summary>
    /// <param name="projectName">Project name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if the project exists otherwise, false.</returns>
    Task<bool> IsProjectExistsAsync(
        string projectName,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Checks if a project name is available.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="projectName">Project name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Auth token.</param>
    /// <returns>True if the project name is available otherwise, false.</returns>
    Task<bool> IsProjectNameAvailableAsync(
        Guid projectId,
        string projectName,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Update project name.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="name">New name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Auth token.</param>
    Task<bool> UpdateProjectNameAsync(
        Guid projectId,
        string name,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Add scan result.
    /// </summary>
    /// <param name="scanResultCreationModel">Model.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<Guid> AddScanResultAsync(
        ScanResultCreationModel scanResultCreationModel,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get scan result.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<ScanResultModel> GetScanResultAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get project id by scan result id.
    /// </summary>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<Guid> GetProjectIdByScanResultIdAsync(
        Guid scanResultId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Get scan result.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<ScanResultModel> GetLastScanResultAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get vfs of /unknown folder.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <typeparam name="T">Vfs model type.</typeparam>
    Task<T> GetScanResultVfsAsync<T>(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Delete scan result.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="deleteGroup">Indicates if the group should be deleted with scan.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if scan deleted successfully, otherwise false</returns>
    Task<bool> DeleteScanResultAsync(
        Guid projectId,
        Guid scanResultId,
        bool deleteGroup = false,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Update issue exploit.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="exploitUrl">Exploit url.</param>
    /// <param name="exploit">Exploit cmd.</param>
    /// <param name="comment">Comment.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issue updated successfully, otherwise false.</returns>
    Task<bool> UpdateIssueExploitAsync(
        Guid projectId,
        Guid issueId,
        string exploitUrl,
        string exploit,
        string comment,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Change issue approval state.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="state">New approval state.</param>
    /// <param name="comment">Comment.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issue state updated successfully, otherwise false.</returns>
    Task<bool> ChangeIssueApprovalStateAsync(
        Guid projectId,
        Guid issueId,
        AI.Domain.UpdateIssue.IssueApprovalState state,
        string comment,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Set the issues auto approval state.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueIds">Issue ids.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issue state updated successfully, otherwise false.</returns>
    Task<bool> SetIssuesAutoApprovalStateAsync(
        Guid projectId,
        IReadOnlyCollection<Guid> issueIds,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Change a favorite state of an issue.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueId">Issue id.</param>
    /// <param name="isFavorite">Favorite state.</param>
    /// <param name="comment">Comment.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issue is favorite state updated successfully, otherwise false.</returns>
    Task<bool> ChangeIssueIsFavoriteAsync(
        Guid projectId,
        Guid issueId,
        bool isFavorite,
        string comment,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Change issues approval state.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="issueIds">Issue ids.</param>
    /// <param name="state">New approval state.</param>
    /// <param name="comment">Comment.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issues state updated successfully, otherwise false.</returns>
    Task<bool> ChangeIssuesApprovalStateAsync(
        Guid projectId,
        IReadOnlyCollection<Guid> issueIds,
        AI.Domain.UpdateIssue.IssueApprovalState state,
        string comment,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Change issues approval state by hash id.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="issues">Issues hash ids with states.</param>
    /// <param name="comment">Comment.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if issues state updated successfully, otherwise false.</returns>
    Task<bool> ChangeIssuesApprovalStateByHashIdAsync(
        Guid projectId,
        Guid scanResultId,
        IReadOnlyDictionary<string, AI.Domain.UpdateIssue.IssueApprovalState> issues,
        string comment,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
        
    /// <summary>
    /// Get scan errors.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Scan error.</returns>
    Task<IReadOnlyCollection<ScanErrorModel>> GetScanErrorsAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get active scans.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Scan.</returns>
    Task<IReadOnlyCollection<ActiveScanModel>> GetActiveScansAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get project stages.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Project stages.</returns>
    Task<IReadOnlyCollection<ProjectStageModel>> GetProjectStagesAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get sorted projects with base source information.
    /// </summary>
    /// <param name="sortingOptions">Sorting options.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <param name="authToken">Authorization token.</param>
    /// <returns>Projects with base source information.</returns>
    Task<IReadOnlyCollection<ProjectWithBaseSourceInfoModel>> GetSortedProjectsWithBaseSourceInfoAsync(
        ProjectSortingOptionsModel sortingOptions,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None,
        string? authToken = null);

    /// <summary>
    /// Set scan result stage.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="stage">Stage.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if stage was setted successfully, otherwise false.</returns>
    Task<bool> SetScanStageAsync(
        Guid projectId,
        Guid scanResultId,
        AI.Domain.Scan.Enums.Stage stage,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Add Jira issue link.
    /// </summary>
    /// <param name="issue">Issue.</param>
    /// <param name="projectId">Project id.</param>
    /// <param name="link">Link.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if ticket was added successfully, otherwise false.</returns>
    Task<bool> AddJiraTicketLinkAsync(
        IssueBase issue,
        Guid projectId,
        JiraTicketLinkModel link,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Remove Jira issue link.
    /// </summary>
    /// <param name="issue">Issue.</param>
    /// <param name="projectId">Project id.</param>
    /// <param name="link">Link.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task RemoveJiraTicketLinkAsync(
        IssueBase issue,
        Guid projectId,
        JiraTicketLinkModel link,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
