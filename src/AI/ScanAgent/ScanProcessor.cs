/*
 * Runs the agent's tasks against the server through one lazily made ServerConnection, which every
 * FlowProcessor from CreateAsync shares. GetReportTemplateAsync fetches templates through the same
 * connection and turns a missing one into an exit code. RunWithSettingsFileAsync reads, migrates
 * and validates a settings file, pushes the settings to the project and then scans it unless
 * scanning is off. DisposeAsync disposes the connection only if it was made.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using ISettingsFileService = AI.Domain.Logic.Interfaces.ISettingsFileService;
using AI.Domain.Report;
using AI.Domain.Report.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Contracts.ApiException;
using AI.Localization;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using AI.ScanAgent.Common.Exceptions;
using AI.ScanAgent.Common.Helpers;
using AI.ScanAgent.Common.Interfaces;
using AI.ScanAgent.Common.Options;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Messages.DataContracts.ScanSettings;

namespace AI.ScanAgent
{
    /// <summary>
    /// The scan agent's processor: it connects to the Enterprise server when a task first needs it
    /// (so that a bad URL or token ends in its exit code), fetches the report templates, reads a
    /// project settings file, and hands each task to a <see cref="FlowProcessor"/>.
    /// </summary>
    public sealed class ScanProcessor : BaseScanProcessor, IAsyncDisposable
    {
        private readonly ILocalization _localization;
        private readonly ILogger _logger;
        private readonly IMapper _mapper;
        private readonly ISettingsFileService _settingsFileService;
        private readonly ServerConnectSettings _connectSettings;
        /// <summary>
        /// Stays null until Connection is first read, so a task that never talks to the server
        /// never builds the clients.
        /// </summary>
        private ServerConnection _connection;

        public ScanProcessor(ILocalization localization, ILogger logger, IMapper mapper, ISettingsFileService settingsFileService, ServerConnectSettings connectSettings)
            : base(localization)
        {
            _localization = localization;
            _logger = logger;
            _mapper = mapper;
            _settingsFileService = settingsFileService;
            _connectSettings = connectSettings;
        }

        /// <summary>
        /// Builds the connection on the first read and returns the same one afterwards;
        /// construction errors, such as a URL that new Uri rejects, surface from whichever call
        /// reads it first.
        /// </summary>
        private ServerConnection Connection => _connection ??= new ServerConnection(_connectSettings, _logger);

        public override Task<IFlowProcessor> CreateAsync()
        {
            return CreateAsync(default, default);
        }

        public override Task<IFlowProcessor> CreateAsync(SystemPath scanTarget, SystemPath politicsPath, SystemPath reportsFolder = default, string reports = null, bool saveReportsOnServer = false)
        {
            // Reading Connection here creates the connection if needed; ScanProgressLogAction is
            // handed over as the progress sink, so flow messages go to this processor's logger.
            IFlowProcessor flowProcessor = new FlowProcessor(Connection, _localization, _mapper, ScanProgressLogAction,
                scanTarget, politicsPath, reportsFolder, SelectedReportTemplates, saveReportsOnServer);
            return Task.FromResult(flowProcessor);
        }

        public override void ScanProgressLogAction(string message, LogLevel messageLogLevel)
        {
            _logger.Log(messageLogLevel, message);
        }

        /// <summary>
        /// The server's template of a report type, or the user template named by --report-type;
        /// one the server does not have ends the run with exit code 11.
        /// </summary>
        protected override async Task<ReportTemplate> GetReportTemplateAsync(CultureInfo culture, ReportType reportType)
        {
            try
            {
                // ReportType.Unknown means a user template, looked up by
                // CommandParameters.UserReportName; any other type is fetched by type. Both use
                // the culture's name, such as "en-US".
                var template = reportType == ReportType.Unknown
                    ? await Connection.Projects.GetUserReportTemplateAsync(culture.Name, CommandParameters.UserReportName)
                    : await Connection.Projects.GetReportTemplateByTypeAsync(culture.Name, reportType);
                // A null response or a null converted template also ends the run with
                // InvalidReportSettings, the same code as a not-found template.
                return template?.ToObject() ?? throw new EnvironmentExitException(ExitCodes.InvalidReportSettings);
            }
            catch (EnterpriseApiException exception) when (exception.StatusCode == HttpStatusCode.NotFound)
            {
                // Only a 404 from the API is caught; other API failures propagate unchanged.
                ScanProgressLogAction($"The report template {(reportType == ReportType.Unknown ? CommandParameters.UserReportName : reportType)} is not found", LogLevel.Error);
                throw new EnvironmentExitException(ExitCodes.InvalidReportSettings, exception);
            }
        }

        /// <summary>
        /// Reads, migrates and checks the .aiproj file, gives its settings to the project it names
        /// (made when missing) and, unless --scan-off, scans that project.
        /// </summary>
        public override async Task<int> RunWithSettingsFileAsync(SystemPath scanTarget, SystemPath politicsPath, SystemPath projectSettingsPath, SystemPath reportsFolder, string reports, bool saveReportsOnServer)
        {
            var json = await projectSettingsPath.ReadAllTextAsync();
            if (string.IsNullOrWhiteSpace(json))
            {
                throw new InvalidSettingsException("Empty settings file");
            }

            var jSettings = _settingsFileService.ParseJson(json);
            // Older files are converted first, so the schema check below runs on current-version
            // JSON.
            if (!_settingsFileService.IsCurrentVersion(jSettings))
            {
                jSettings = _settingsFileService.ConvertToCurrentVersion(jSettings);
            }
            await _settingsFileService.ValidateSettingsFileAsync(jSettings.ToString());
            AiprojSettingsFile settings;
            try
            {
                settings = jSettings.ToObject<AiprojSettingsFile>();
            }
            catch (ArgumentException e)
            {
                // An ArgumentException from the conversion is rethrown with the same message as
                // InvalidProgrammingLanguageException.
                throw new InvalidProgrammingLanguageException(e.Message, e);
            }

            if (!_settingsFileService.ValidateSettings(settings))
            {
                // A failed settings check is reported as the NoScanModules exit code rather than
                // thrown.
                return ExitCodes.NoScanModules;
            }
            ValidateProjectName(settings.ProjectName);
            // Scan-target dependencies are checked only when a scan will follow; the settings are
            // mapped to ScanSettings just for this check.
            if (!CommandParameters.ScanOff)
            {
                ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(_mapper.Map<ScanSettings>(settings), scanTarget);
            }

            var flowProcessor = await CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer);
            // Settings are pushed to the project even with --scan-off, which then ends here with
            // Ok.
            await flowProcessor.UpdateProjectSettingsAsync(settings);
            if (CommandParameters.ScanOff)
            {
                return ExitCodes.Ok;
            }

            ScanProgressLogAction($"Scanning the \"{settings.ProjectName}\" project", LogLevel.Information);
            return await flowProcessor.RunByProjectNameAsync(settings.ProjectName, false, true);
        }

        /// <summary>
        /// A project name is not empty, has no leading or trailing spaces and is at most
        /// CurrentApplication.ProjectNameMaxLength characters long.
        /// </summary>
        private static void ValidateProjectName(string projectName)
        {
            // Checked in this order, so null or blank names fail before Trim is called; for
            // example " Demo" passes the first check and fails the second.
            if (string.IsNullOrWhiteSpace(projectName))
            {
                throw new InvalidSettingsException("Incorrect project name: it cannot be empty");
            }
            if (projectName.Trim() != projectName)
            {
                throw new InvalidSettingsException("Incorrect project name: no leading or trailing spaces");
            }
            if (projectName.Length > CurrentApplication.ProjectNameMaxLength)
            {
                throw new InvalidSettingsException($"Incorrect project name: up to {CurrentApplication.ProjectNameMaxLength} characters");
            }
        }

        public ValueTask DisposeAsync()
        {
            // If Connection was never read there is nothing to release and a completed ValueTask
            // is returned.
            return _connection?.DisposeAsync() ?? ValueTask.CompletedTask;
        }
    }
}
