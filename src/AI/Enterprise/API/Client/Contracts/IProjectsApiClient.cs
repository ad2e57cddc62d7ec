using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Report;
using AI.Enterprise.IssueTracker.Entities;
using AI.Mailing.Repository.Contracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Contracts
{
    /// <summary>
    /// Провайдер клиента для работы с проектами
    /// </summary>
    public interface IProjectsApiClient
    {
        /// <summary>
        /// User identifier
        /// </summary>
        Guid CurrentUserId { get; }

        /// <summary>
        /// Get user report template
        /// </summary>
        Task<ReportTemplateModel> GetUserReportTemplateAsync(string localeId, string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Exclude LifeTime registration
        /// </summary>
        Task ExcludeLifetimeAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Apply activity for account
        /// </summary>
        Task<bool> ApplyLifetimeAsync(ActivityData data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Register activity for account
        /// </summary>
        Task<bool> RegisterLifetimeAsync(ActivityData data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить список всех проектов
        /// </summary>
        Task<IReadOnlyCollection<Project>> GetProjectsAsync(bool withoutDetails = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить проект по id
        /// </summary>
        Task<Project> GetProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Получить временные проекты
        /// </summary>
        Task<IReadOnlyCollection<Project>> GetTempProjectsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Get temporary projects ids with interval
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetTempProjectIdsAsync(int expirationInterval, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Find by project name without details (like ScanSetting)
        /// </summary>
        Task<Project> GetProjectByNameWithoutDetailsAsync(string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Get projects count
        /// </summary>
        Task<long> GetProjectsCountAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Create project
        /// </summary>
        Task<Project> CreateProjectAsync(string name, IScanSettings scanSettings, Guid? id = null, bool isTemp = false, string authToken = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update project scan settings
        /// </summary>
        Task<bool> UpdateScanSettingsAsync(Guid projectId, IScanSettings scanSettings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Получить путь до файла, содержащего данный узел, по его пути в скан-дереве
        /// </summary>
        Task<string> GetVfsPhysicalPathByNodePathAsync(Guid scanResultId, string nodePath, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update project scan settings with sources changing date
        /// </summary>
        Task<bool> UpdateScanSettingsWithSourcesChangingDateAsync(Guid projectId, IScanSettings scanSettings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Получить настройки сканирования
        /// </summary>
        Task<IScanSettings> GetScanSettingsAsync(Guid projectId, Guid scanSettingsId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Обновить проект
        /// </summary>
        Task<bool> UpdateProjectAsync(Project project, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Удалить проект
        /// </summary>
        Task<bool> DeleteProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить шаблоны отчетов
        /// </summary>
        Task<IReadOnlyCollection<ReportTemplateModel>> GetReportTemplatesAsync(string localeId, bool withContent = true, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Сгенерировать страницу отчетов
        /// </summary>
        Task<Stream> GenerateReportAsync(ReportGenerateModel model, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить профиль для отправки на почту
        /// </summary>
        Task<MailProfile> GetMailProfileAsync(Guid mailProfileId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить правила в формате yara
        /// </summary>
        Task<string> GetYaraRulesAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Сохранить правила в формате yara
        /// </summary>
        Task<bool> SaveYaraRulesAsync(string rules, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить политики 
        /// </summary>
        Task<string> GetPoliciesRulesAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Сохранить политики 
        /// </summary>
        Task<bool> SavePoliciesRulesAsync(Guid projectId, string policies, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить правила SAST
        /// </summary>
        Task<string> GetSastRulesAsync(ScanAppType type, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить все правила SAST
        /// </summary>
        Task<IReadOnlyDictionary<ScanAppType, string>> GetSastRulesAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Сохранить правила SAST
        /// </summary>
        Task<bool> SaveSastRulesAsync(string rules, ScanAppType type, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить pattern matching
        /// </summary>
        Task<IReadOnlyCollection<PmPattern>> GetPmPatternsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить пользовательские настройки отчетов
        /// </summary>
        Task<UserReportParametersModel> GetReportParametersAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Сохранить пользовательские настройки отчетов
        /// </summary>
        Task<bool> SaveReportParametersAsync(UserReportParametersModel parameters, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить шаблон отчета по типу и языку
        /// </summary>
        Task<ReportTemplateModel> GetReportTemplateByTypeAsync(string localeId, ReportType reportType, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить результаты сканирования проекта
        /// </summary>
        Task<IReadOnlyCollection<ScanResult>> GetScanResultsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить уязвимости результата сканирования
        /// </summary>
        Task<IssuesModel> GetIssuesAsync(Guid projectId, Guid scanResultId, int localeId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить ресурсы уязвимости
        /// </summary>
        Task<IssueResourcesModel> GetIssueResourceAsync(Guid projectId, Guid issueId, int localeId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить метаданные по уязвимостям
        /// </summary>
        Task<IReadOnlyCollection<IssueBaseMetadata>> GetIssuesMetadatadasAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить шаблоны проектов
        /// </summary>
        Task<IReadOnlyCollection<string>> GetFilePatternsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить шаблоны проекта
        /// </summary>
        Task<bool> UpdateFilePatternsAsync(Guid projectId, IReadOnlyCollection<string> patterns, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить имя проекта.
        /// </summary>
        Task<string> GetProjectNameAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить корректное имя проекта.
        /// </summary>
        Task<string> GetCorrectNameForNewProjectAsync(string initialName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Проверить, существует ли проект с заданным именем
        /// </summary>
        Task<bool> IsProjectExistsAsync(string projectName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Проверить, доступно ли имя проекта
        /// </summary>
        Task<bool> IsProjectNameAvailableAsync(Guid projectId, string projectName,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Обновить имя проекта
        /// </summary>
        Task<bool> UpdateProjectNameAsync(Guid projectId, string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string authToken = null);

        /// <summary>
        /// Получить все описания уязвимости        
        /// </summary>
        Task<IReadOnlyCollection<IssueBaseMetadata>> GetCoreIssueMetadatasAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Добавить результат сканирования
        /// </summary>
        Task<ScanResult> AddScanResultAsync(ScanResult scanResult, IScanSettings scanSettings, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить результат сканирования
        /// </summary>
        Task<bool> UpdateScanResultAsync(ScanResult scanResult, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить результат сканирования
        /// </summary>
        Task<ScanResult> GetScanResultAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить результат сканирования
        /// </summary>
        Task<ScanResult> GetScanResultAsync(Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить последний результат сканирования
        /// </summary>
        Task<ScanResult> GetLastScanResultAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить предыдущий результат сканирования
        /// </summary>
        Task<ScanResult> GetPreviousScanResultAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить VFS результата сканирования
        /// </summary>
        Task<T> GetScanResultVfsAsync<T>(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Узнать, существует ли VFS от результата сканирования
        /// </summary>
        Task<bool> VfsExistsAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Удалить результат сканирования
        /// </summary>
        /// <param name="deleteGroup">
        /// use deleteGroup == true for remove scan results group with scanResultId == guid.empty
        /// </param>
        Task<bool> DeleteScanResultAsync(Guid projectId, Guid scanResultId, bool deleteGroup = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить эксплоит уязвимости
        /// </summary>
        Task<bool> UpdateIssueExploitAsync(Guid projectId, Guid issueId, string exploitUrl, string exploit, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Change issue approval state
        /// </summary>
        Task<bool> ChangeIssueApprovalStateAsync(Guid projectId, Guid issueId, IssueApprovalState state, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Change issue is favorite flag
        /// </summary>
        Task<bool> ChangeIssueIsFavoriteAsync(Guid projectId, Guid issueId, bool isFavorite, string comment, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Change issue approval state for collection of issues
        /// </summary>
        Task<bool> ChangeIssuesApprovalStateIssuesAsync(Guid projectId, IReadOnlyDictionary<Guid, IssueApprovalState> issues, string comment,
            Guid[] scanResultIds, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Update scan result errors
        /// </summary>
        Task<bool> UpdateScanErrorsAsync(Guid projectId, Guid scanResultId, IReadOnlyCollection<ScanError> errors, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Get scan result errors
        /// </summary>
        Task<IReadOnlyCollection<ScanError>> GetScanErrorsAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить информацию о выполняемых сканированиях
        /// </summary>
        Task<ActiveScanModel[]> GetActiveScansAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Get project stages
        /// </summary>
        Task<ProjectStage[]> GetProjectStagesAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Установить этап сканирования
        /// </summary>
        Task<bool> SetScanStageAsync(Guid projectId, Guid scanResultId, Stage stage, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить настройки подключений YouTrack
        /// </summary>
        Task<IReadOnlyCollection<IssueTrackerIntegrationSettings>> GetTicketSettingsCollectionAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить настройки подключений YouTrack
        /// </summary>
        Task<IssueTrackerIntegrationSettings> GetTicketSettingsAsync(Guid projectId, Guid id,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить настройки подключений YouTrack
        /// </summary>
        Task<IssueTrackerIntegrationSettings> GetDefaultTicketSettingsAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Добавить настройки подключений YouTrack
        /// </summary>
        Task AddTicketSettingsAsync(IssueTrackerIntegrationSettings settings,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Обновить настройки подключений YouTrack
        /// </summary>
        Task UpdateTicketSettingsAsync(IssueTrackerIntegrationSettings settings,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Удалить настройки подключений YouTrack
        /// </summary>
        Task RemoveTicketSettingsAsync(Guid id, Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Add ticket settings and create item in connection
        /// </summary>
        Task<bool> AddTicketLinkAsync(IssueBase issue, Guid projectId, TicketLink link,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Удалить item in connection
        /// </summary>
        Task RemoveTicketLinkAsync(IssueBase issue, Guid projectId, TicketLink link, 
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
