/*
 * Declares the asynchronous contract for project work on the server: projects and their settings,
 * lifetimes, report templates and generation, mail profiles, policy and analysis rules, issues and
 * their approval state, scan results, progress and errors, issue-tracker links and branches. Most
 * methods take a CancellationToken and an InvokeOptions, both defaulted, and many also accept a
 * trailing authToken that defaults to null. Several methods instead require the token or omit
 * InvokeOptions, so check each signature before adding named arguments. Many state-changing calls
 * return Task<bool>, while some return a bare Task and give the caller no success flag.
 */
using AI.Domain.Report.Enums;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Mailing;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.Configs;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Tags;
using ScanResultModel = AI.Enterprise.Models.PreviousVersion.ScanResult.ScanResultModel;
using AI.Enterprise.Models.Scan.Lifetime;
using Messages.DataContracts;
using Messages.DataContracts.Issue;
using Messages.DataContracts.VFS.Enums;
using AI.Enterprise.Models.Scan;
using AI.Enterprise.Models.Project;
using AI.Domain.Scan.Enums;
using AI.Domain.Branch;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Models.Permission;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// Each member only declares a request; which service answers it and how InvokeOptions changes
    /// the call are left to the implementation.
    /// </summary>
    public interface IProjectsApiClient
    {
        /// <summary>
        /// Looks up one report template by locale id and name; GetReportTemplateByTypeAsync selects
        /// by ReportType instead, and GetReportTemplatesAsync lists all templates for a locale.
        /// </summary>
        Task<ReportTemplateModel> GetUserReportTemplateAsync(string localeId, string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes only the lifetime's Guid and returns a bare Task, so unlike the two lifetime calls
        /// below it gives no success flag.
        /// </summary>
        Task ExcludeLifetimeAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Shares its ActivityDataModel argument with RegisterLifetimeAsync, and both return a bool
        /// the caller should check.
        /// </summary>
        Task<bool> ApplyLifetimeAsync(ActivityDataModel data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<bool> RegisterLifetimeAsync(ActivityDataModel data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// withoutDetails defaults to false, so a bare call asks for the detailed list; pass true
        /// to ask for it without details.
        /// </summary>
        Task<IReadOnlyCollection<ProjectModel>> GetProjectsAsync(bool withoutDetails = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Returns ProjectWithScanInfoModel rather than ProjectModel, and like GetProjectAsync it
        /// accepts an optional authToken after options.
        /// </summary>
        Task<ProjectWithScanInfoModel> GetExtendedProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        /// <summary>
        /// Overloaded by the first argument: a Guid selects this lookup by id, while a string
        /// selects the by-name overload further down, which has no authToken parameter.
        /// </summary>
        Task<ProjectModel> GetProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<ProjectType> GetProjectTypeAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<IReadOnlyCollection<ProjectModel>> GetDraftProjectsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Returns ids only, filtered by an int expirationInterval whose unit the signature does
        /// not fix; GetDraftProjectsAsync returns full models without that filter.
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetDraftProjectIdsAsync(int expirationInterval, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Overload of the call above with an int and a bool first, so a call that passes only a
        /// CancellationToken still binds to the shorter overload.
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(int expirationInterval, bool wereScanned, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Looks a project up by name and takes no authToken, so no per-user token can be passed to
        /// this lookup.
        /// </summary>
        Task<ProjectModel> GetProjectAsync(string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Returns only an int, unlike GetProjectsAsync, which returns the whole collection.
        /// </summary>
        Task<int> GetProjectsCountAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Создает новый проект
        /// </summary>
        /// <param name="createProjectModel">Настройки проекта</param>
        /// <param name="authToken">Параметры авторизации пользователя (если не задан NetApi авторизуется по своему api ключу)</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <param name="options">Параметры обращения к xport-api</param>
        /// <returns>Идентификатор созданного проекта</returns>
        Task<Guid> CreateProjectAsync(CreateProjectModel createProjectModel, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Создает новый проект с базовыми настройками
        /// </summary>
        /// <param name="settings">Базовые настройки проекта</param>
        /// <param name="authToken">Параметры авторизации пользователя (если не задан NetApi авторизуется по своему api ключу)</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <param name="options">Параметры обращения к xport-api</param>
        /// <returns>Идентификатор созданного проекта</returns>
        Task<Guid> CreateProjectWithBaseSettingsAsync(BaseCreateProjectModel settings, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Создает новый проект с расширенными настройками
        /// </summary>
        /// <param name="settings">Расширенные настройки проекта</param>
        /// <param name="authToken">Параметры авторизации пользователя (если не задан NetApi авторизуется по своему api ключу)</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <returns>Идентификатор созданного проекта</returns>
        Task<Guid> CreateProjectWithExtendedSettingsAsync(ExtendedCreateProjectModel settings, string authToken = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a bare Task while the settings updates below return bool, so a tag update gives
        /// the caller no success flag.
        /// </summary>
        Task UpdateProjectTagsAsync(Guid projectId, IReadOnlyCollection<TagModel> tags, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<bool> UpdateProjectSettingsAsync(Guid projectId, ProjectSettingsUpdateModel settings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        /// <summary>
        /// The extended-model variant has no InvokeOptions parameter, so a named options argument
        /// compiles only against UpdateProjectSettingsAsync.
        /// </summary>
        Task<bool> UpdateProjectSettingsWithExtendedModelAsync(Guid projectId, ExtendedProjectSettingsModel settings, CancellationToken cancellationToken = default, string authToken = null);
        Task<bool> UpdateProjectBlackBoxSettingsAsync(Guid projectId, BlackBoxSettingsModel settings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        /// <summary>
        /// Takes only a scanResultId and a VFS node path, with no project id, and returns the
        /// physical path as a string.
        /// </summary>
        Task<string> GetVfsPhysicalPathByNodePathAsync(Guid scanResultId, string nodePath, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Needs both the project id and the scan settings id.
        /// </summary>
        Task<ScanSettingsModel> GetScanSettingsAsync(Guid projectId, Guid scanSettingsId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<ProjectSettingsModel> GetProjectSettingsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        /// <summary>
        /// Unlike DeleteScanResultAsync, this takes no group flag and no authToken, and it returns
        /// a bool.
        /// </summary>
        Task<bool> DeleteProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// withContent defaults to true, so a bare call returns templates with their content; pass
        /// false to list them without it.
        /// </summary>
        Task<IReadOnlyCollection<ReportTemplateModel>> GetReportTemplatesAsync(string localeId, bool withContent = true, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Returns a Stream, which is IDisposable; the caller that receives it is the one placed to
        /// dispose it after reading the report.
        /// </summary>
        Task<Stream> GenerateReportAsync(ReportGenerateModel model, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Fetches a mail profile by its Guid; GetMailProfileByNameAsync does the same by name.
        /// </summary>
        Task<MailProfileModel> GetMailProfileAsync(Guid mailProfileId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<GlobalScanSettingsModel> GetGlobalScanSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить почтовый профиль по имени
        /// </summary>
        /// <param name="mailProfileName">Почтовый профиль</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <param name="options">Опции запроса</param>
        Task<MailProfileModel> GetMailProfileByNameAsync(string mailProfileName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        Task<SecurityPoliciesModel> GetPoliciesRulesAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Pairs with GetPoliciesRulesAsync above as the write side for a project's security
        /// policies, and returns a bool.
        /// </summary>
        Task<bool> SavePoliciesRulesAsync(Guid projectId, SecurityPoliciesModel policies, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<bool> SaveAnalysisRulesAsync(Guid projectId, AnalysisRulesModel analysisRules, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes no project id, so this call does not scope the PmRule list to a project.
        /// </summary>
        Task<IReadOnlyCollection<PmRule>> GetPmRulesAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<UserReportParametersModel> GetReportParametersAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<ReportTemplateModel> GetReportTemplateByTypeAsync(string localeId, ReportType reportType, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Returns a bare Task and takes only the project id plus an optional authToken.
        /// </summary>
        Task ActualizeProjectSettingsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<DefaultProjectSettingsModel> GetDefaultSettingsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// CancellationToken has no default here, so every caller must pass one; ProjectType is the
        /// same enum that GetProjectTypeAsync returns.
        /// </summary>
        Task<bool> CompleteConfigurationAsync(Guid projectId, BaseCreateProjectModel projectSettings, ProjectType projectType, CancellationToken cancellationToken);

        /// <summary>
        /// Загрузить на сервер результаты работы сканера
        /// </summary>
        Task<bool> UploadProjectScanArtifactsAsync(Guid projectId, ScanArtifactsModel scanArtifactsModel, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<VulnerabilityModel>> GetIssuesAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes the same arguments as GetIssuesAsync but returns VulnerabilityFullModel items;
        /// GetIssueAsync returns one full model by issue id, without a scan result id.
        /// </summary>
        Task<IReadOnlyCollection<VulnerabilityFullModel>> GetFullIssuesAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<VulnerabilityFullModel> GetIssueAsync(Guid projectId, Guid issueId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<string> GetIssueHashAsync(Guid projectId, Guid issueId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Batch form of GetIssueHashAsync that keys results by issue Guid, so duplicate ids in
        /// issueIds can yield only one entry; look results up by key rather than relying on order.
        /// </summary>
        Task<IReadOnlyDictionary<Guid, string>> GetIssuesHashAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Takes a localeId alongside the project and issue ids, so the resources returned depend
        /// on the requested locale.
        /// </summary>
        Task<IssueResourcesModel> GetIssueResourceAsync(Guid projectId, Guid issueId, string localeId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Progress here and statistics below are both read per project id and scan result id.
        /// </summary>
        Task<ScanProgressModel> GetScanProgressAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        Task<ScanStatisticModel> GetScanStatisticAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <param name="initialName">Начальное имя проекта</param>
        /// <returns>Имя проекта, которое возможно создать на основе начального имени</returns>
        Task<string> GetCorrectNameForNewProjectAsync(string initialName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Checks a bare name with no project id, whereas IsProjectNameAvailableAsync also takes a
        /// project id.
        /// </summary>
        Task<bool> IsProjectExistsAsync(string projectName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Takes the same project id, name and optional authToken as UpdateProjectNameAsync, so it
        /// can be called with those arguments before a rename.
        /// </summary>
        Task<bool> IsProjectNameAvailableAsync(Guid projectId, string projectName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        Task<bool> UpdateProjectNameAsync(Guid projectId, string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Получить данные скана
        /// </summary>
        Task<ScanResultModel> GetScanResultAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить идентификатор проета по идентификатору результата скана
        /// </summary>
        Task<Guid> GetProjectIdByScanResultIdAsync(Guid scanResultId, CancellationToken cancellationToken);

        /// <summary>
        /// T cannot be inferred from the Guid arguments, so callers must name it, as in
        /// GetScanResultVfsAsync&lt;SomeModel&gt;(projectId, scanResultId).
        /// </summary>
        Task<T> GetScanResultVfsAsync<T>(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// deleteGroup defaults to false and sits third, so a CancellationToken passed positionally
        /// in that slot does not compile; name the token or give the flag first.
        /// </summary>
        Task<bool> DeleteScanResultAsync(Guid projectId, Guid scanResultId, bool deleteGroup = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить параметры проблемы
        /// </summary>
        /// <param name="projectId"> Идентификатор проекта</param>
        /// <param name="issueId"> Идентификатор проблемы</param>
        /// <param name="exploitUrl"> Ссылка на эксплойт</param>
        /// <param name="exploit"> Код эксплойта</param>
        /// <param name="comment"> Комментарий к обновлению истории проблемы</param>
        Task<bool> UpdateIssueExploitAsync(Guid projectId, Guid issueId, string exploitUrl, string exploit, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить состояние проблемы подтверждения
        /// </summary>
        /// <param name="projectId"> Идентификатор проекта</param>
        /// <param name="issueId"> Идентификатор проблемы</param>
        /// <param name="state"> Статус проблемы</param>
        /// <param name="comment"> Комментарий к обновлению истории проблемы</param>
        Task<bool> ChangeIssueApprovalStateAsync(Guid projectId, Guid issueId, IssueApprovalState state, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Установить проблемам режим подтверждения - "Подтвержден анализом"
        /// </summary>
        /// <param name="projectId">Идентификатор проекта</param>
        /// <param name="issueIds">Коллекция идентификаторов проблем</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <param name="options">Параметры обращения к xport-api</param>
        Task<bool> SetIssuesAutoApprovalStateAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить избранность проблемы
        /// </summary>
        /// <param name="projectId"> Идентификатор проекта</param>
        /// <param name="issueId"> Идентификатор проблемы</param>
        /// <param name="isFavorite"> Фаворит?</param>
        /// <param name="comment"> Комментарий к обновлению истории проблемы</param>
        Task<bool> ChangeIssueIsFavoriteAsync(Guid projectId, Guid issueId, bool isFavorite, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Изменить состояние подтверждения на несколько проблем
        /// </summary>
        /// <param name="projectId">Идентификатор проекта</param>
        /// <param name="issueIds">Проблемы</param>
        /// <param name="state">Статус</param>
        /// <param name="comment">Комментарий</param>
        Task<bool> ChangeIssuesApprovalStateAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, IssueApprovalState state, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Массово изменить состояние подтверждения на несколько проблем по хэш-идентификаторам
        /// </summary>
        /// <param name="projectId">Идентификатор проекта</param>
        /// <param name="scanResultId">Идентификатор результата сканирования</param>
        /// <param name="issues">Проблемы. В качестве ключа - хэш-идентификатор проблемы</param>
        /// <param name="comment">Комментарий</param>
        Task<bool> ChangeIssuesApprovalStateByHashIdAsync(Guid projectId, Guid scanResultId, IReadOnlyDictionary<string, IssueApprovalState> issues,
            string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        Task<IReadOnlyCollection<ScanErrorModel>> GetScanErrorsAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes no project id, so this call does not filter active scans by project.
        /// </summary>
        Task<IReadOnlyCollection<ActiveScanModel>> GetActiveScansAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Order comes from ProjectSortingOptionsModel, and the optional authToken follows options
        /// as in the other project reads.
        /// </summary>
        Task<IReadOnlyCollection<ProjectWithBaseSourceInfoModel>> GetSortedProjectsWithBaseSourceInfoAsync(ProjectSortingOptionsModel sortingOptions, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);
        Task<bool> SetScanStageAsync(Guid projectId, Guid scanResultId, Stage stage, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<bool> AddJiraTicketLinkAsync(IssueBase issue, Guid projectId, JiraTicketLinkModel link, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes the same arguments as AddJiraTicketLinkAsync but returns a bare Task, so removal
        /// gives no bool to check.
        /// </summary>
        Task RemoveJiraTicketLinkAsync(IssueBase issue, Guid projectId, JiraTicketLinkModel link, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Has neither InvokeOptions nor authToken, and returns a bare Task.
        /// </summary>
        Task SetProjectSourceTypeAsync(Guid projectId, SourceType sourceType, CancellationToken cancellationToken = default);
        /// <summary>
        /// Returns a Guid for the branch; it takes an optional authToken but no InvokeOptions.
        /// </summary>
        Task<Guid> CreateBranchAsync(Guid projectId, BranchBase branchBaseInfo, CancellationToken cancellationToken = default, string authToken = null);
        /// <summary>
        /// This call and the next three make CancellationToken mandatory, unlike most methods here.
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetBranchesIdsAsync(Guid projectId, CancellationToken cancellationToken);
        Task<int> GetBranchesCountAsync(Guid projectId, CancellationToken cancellationToken);
        /// <summary>
        /// Both this method and GetWorkingBranchAsync return a Guid; this one requires the token
        /// and accepts an authToken, while the other has a defaulted token and no authToken.
        /// </summary>
        Task<Guid> GetWorkingBranchIdAsync(Guid projectId, CancellationToken cancellationToken, string authToken = null);
        Task<bool> IsBranchExistAsync(Guid projectId, Guid branchId, CancellationToken cancellationToken);
        /// <summary>
        /// Returns full BranchModel items, whereas GetBranchesIdsAsync returns only Guids and
        /// GetBranchesCountAsync only the count.
        /// </summary>
        Task<IReadOnlyCollection<BranchModel>> GetProjectBranchesAsync(Guid projectId, CancellationToken cancellationToken = default);
        Task<Guid> GetWorkingBranchAsync(Guid projectId, CancellationToken cancellationToken = default);
    }
}
