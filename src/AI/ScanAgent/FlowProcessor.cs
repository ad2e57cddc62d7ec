/*
 * Runs the agent's commands against the server through one ServerConnection: project lookup and
 * creation, policy and settings updates, uploading or restoring sources, and following a scan to
 * its exit code. Following a scan relies on one shared unbounded channel. SubscribeAsync connects
 * the notifications and has each scan event written into it, WaitForScanAsync drains it and polls
 * the server when it stays quiet, and CompleteAsync reads the statistics, writes the reports and
 * picks the code. SubscribeAsync has to run before a scan is started or read, or events sent
 * earlier are not received. Several switches are read from the static CommandParameters rather
 * than passed as arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Issue;
using AI.Domain.Report;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.Notifications.Messages.Scan;
using AI.Localization;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.Exceptions;
using AI.ScanAgent.Common.Helpers;
using AI.ScanAgent.Common.Interfaces;
using AutoMapper;
using Messages.DataContracts.Enums;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;
using ScanResultModel = AI.Enterprise.Models.PreviousVersion.ScanResult.ScanResultModel;

namespace AI.ScanAgent
{
    /// <summary>
    /// The agent's tasks on the Enterprise server, through its REST clients and its notifications:
    /// a scan uploads the target to the project's working branch, starts the scan, prints its
    /// progress until it ends, then writes the reports asked for and gives the exit code of its
    /// result (10 when the project's policy is violated, 6 when the scan ended with errors, 60 for
    /// both).
    /// </summary>
    public sealed class FlowProcessor : IFlowProcessor
    {
        /// <summary>
        /// Without a notification for this long, the scan's progress is asked of the server.
        /// </summary>
        private static readonly TimeSpan ProgressPollInterval = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Holds the REST clients (Projects, Store, Scheduler, Branches) and the notification
        /// connection; every server call in this class goes through it.
        /// </summary>
        private readonly ServerConnection _connection;
        private readonly ILocalization _localization;
        private readonly IMapper _mapper;
        private readonly Action<string, LogLevel> _log;
        private readonly SystemPath _scanTarget;
        private readonly SystemPath _politicsPath;
        private readonly SystemPath _reportsFolder;
        private readonly IReadOnlyCollection<ReportTemplate> _reportTemplates;
        private readonly bool _saveReportsOnServer;
        /// <summary>
        /// Notification callbacks write into this channel and WaitForScanAsync reads from it.
        /// Because it is unbounded, writes do not fail for lack of space and events queue until
        /// read. It lives as long as the instance, so events left over from an earlier wait stay
        /// queued.
        /// </summary>
        private readonly Channel<object> _scanMessages = Channel.CreateUnbounded<object>();
        /// <summary>
        /// The last progress line that was printed; PrintProgress compares against it to skip
        /// repeats. It starts as null, so the first line is printed.
        /// </summary>
        private string _lastProgress;

        public FlowProcessor(ServerConnection connection, ILocalization localization, IMapper mapper, Action<string, LogLevel> log,
            SystemPath scanTarget, SystemPath politicsPath, SystemPath reportsFolder, IReadOnlyCollection<ReportTemplate> reportTemplates,
            bool saveReportsOnServer)
        {
            _connection = connection;
            _localization = localization;
            _mapper = mapper;
            _log = log;
            _scanTarget = scanTarget;
            _politicsPath = politicsPath;
            _reportsFolder = reportsFolder;
            // A null collection is replaced by an empty array, so WriteReportsAsync can read Count
            // without a null check.
            _reportTemplates = reportTemplates ?? Array.Empty<ReportTemplate>();
            _saveReportsOnServer = saveReportsOnServer;
            // Copied once here; assigning ServerHost later does not change the host that
            // _connection uses.
            ServerHost = connection.ServerHost;
        }

        public string ServerHost { get; set; }

        /// <summary>
        /// Sources set by a settings file are not actualized by the server (their languages stay);
        /// with onlyUpload or --scan-off the task ends after the upload.
        /// </summary>
        public async Task<int> RunByProjectNameAsync(string projectName, bool createProjectIfNotExist, bool usedAiprojSettingsFile = false, bool onlyUpload = false)
        {
            // A project the server does not know comes back as null rather than an exception, so
            // this method can decide whether to create it.
            var project = await FindProjectAsync(projectName);
            if (project == null && createProjectIfNotExist)
            {
                var settings = new ProjectSettingsUpdatedModel { ProjectName = projectName };
                // The new project gets only a name. Its id comes from the create call, and the
                // other ProjectModel members keep their defaults.
                project = new ProjectModel { Id = await _connection.Projects.CreateProjectAsync(new CreateProjectModel { Settings = settings }), Name = projectName };
                _log($"The project {projectName} is created", LogLevel.Information);
            }
            if (project == null)
            {
                throw new ProjectNotFoundException($"The project {projectName} is not found");
            }

            // An empty policies path skips this step. A non-empty path to a file that does not
            // exist stops the run before any upload.
            if (!_politicsPath.IsEmpty())
            {
                if (!_politicsPath.FileExists())
                {
                    throw new InvalidPoliciesException($"The policies file {_politicsPath} is not found");
                }
                await SavePoliciesAsync(project.Id, _politicsPath);
            }

            // Restoring downloads the working branch into the scan target in place of the upload,
            // so the local folder is overwritten and nothing is sent.
            if (CommandParameters.NeedRestoreSources)
            {
                await RestoreSourcesAsync(project.Id, _scanTarget);
            }
            else
            {
                _log($"Uploading {_scanTarget}", LogLevel.Information);
                // The upload happens before the scan-off check below, so --scan-off still
                // refreshes the project's sources on the server.
                await _connection.Store.UploadSourcesAsync(project.Id, _scanTarget, null, usedAiprojSettingsFile);
            }
            if (onlyUpload || CommandParameters.ScanOff)
            {
                return ExitCodes.Ok;
            }

            // This check comes after the upload, so the sources are already on the server even
            // when no agent is available to scan them.
            if (!await _connection.Scheduler.HasActiveAgentsAsync())
            {
                throw new EnvironmentExitException(ExitCodes.ScanAgentsNotFound);
            }

            // The subscription uses the project id because the scan's id is not known until
            // StartScanAsync returns. Events of the new scan that arrive in that window are still
            // queued, and WaitForScanAsync later filters them by scanResultId.
            await SubscribeAsync(project.Id);
            Guid scanResultId;
            try
            {
                // The scan is incremental whenever CommandParameters.Incremental is true. The
                // start request carries no key-value parameters.
                var scanType = CommandParameters.Incremental ? ScanType.Incremental : ScanType.Full;
                scanResultId = await _connection.Scheduler.StartScanAsync(project.Id, scanType, Array.Empty<KeyValuePair<string, string>>());
            }
            catch (EnterpriseApiException exception) when (exception.ErrorModel?.ErrorType == ApiErrorType.SCAN_ALREADY_SCHEDULED)
            {
                // Only the SCAN_ALREADY_SCHEDULED error is translated here; any other
                // EnterpriseApiException from StartScanAsync propagates unchanged, and the
                // subscription made above stays in place.
                throw new ProjectScanIsAlreadyRunningException($"A scan of the project {projectName} is already running");
            }
            _log($"The scan {scanResultId} of the project {projectName} ({project.Id}) is started", LogLevel.Information);

            // The final stage comes either from a completion event or from polling, and
            // CompleteAsync turns it into the exit code.
            var stage = await WaitForScanAsync(project.Id, scanResultId);
            return await CompleteAsync(project.Id, scanResultId, stage);
        }

        /// <summary>
        /// Follows a scan the server has: waits for it when it is still running, then writes its
        /// reports and gives the exit code of its result. With --restore-sources the project's
        /// sources are first downloaded into the scan target. The scan's kind (incremental) was
        /// chosen when it started.
        /// </summary>
        public async Task<int> RunByScanResultAsync(Guid projectId, Guid scanResultId, SystemPath scanTarget, bool incremental)
        {
            if (CommandParameters.NeedRestoreSources)
            {
                await RestoreSourcesAsync(projectId, scanTarget);
            }

            // Subscribing before the current result is read means a scan that finishes in between
            // still delivers its completion event to the channel.
            await SubscribeAsync(scanResultId);
            var result = await GetScanResultAsync(projectId, scanResultId);
            // For example, a result already at Completed goes straight to CompleteAsync, while one
            // still at InQueued waits in WaitForScanAsync first.
            var stage = IsFinished(result.Progress.Stage) ? result.Progress.Stage : await WaitForScanAsync(projectId, scanResultId);
            return await CompleteAsync(projectId, scanResultId, stage);
        }

        public async Task<int> UpdatePolicyAsync(string projectName, SystemPath policyFilePath)
        {
            var project = await FindProjectAsync(projectName) ?? throw new ProjectNotFoundException($"The project {projectName} is not found");
            await SavePoliciesAsync(project.Id, policyFilePath);
            _log($"The security policy of the project {projectName} is updated", LogLevel.Information);
            return ExitCodes.Ok;
        }

        /// <summary>
        /// Prints the scan's stage; unless --no-wait, follows a running scan to its end. A finished
        /// scan gives the exit code of its result.
        /// </summary>
        public async Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID)
        {
            // With --no-wait there is no subscription, because the method returns after a single
            // read unless the scan has already finished.
            if (!CommandParameters.NoWait)
            {
                await SubscribeAsync(scanResultID);
            }
            var result = await GetScanResultAsync(projectID, scanResultID);
            // PrintProgress prints nothing for a finished stage, so for a finished scan the
            // printed line comes from CompleteAsync instead.
            PrintProgress(result.Progress);
            if (IsFinished(result.Progress.Stage))
            {
                return await CompleteAsync(projectID, scanResultID, result.Progress.Stage);
            }
            if (CommandParameters.NoWait)
            {
                return ExitCodes.Ok;
            }

            var stage = await WaitForScanAsync(projectID, scanResultID);
            return await CompleteAsync(projectID, scanResultID, stage);
        }

        /// <summary>
        /// Prints the ids of the scan results of the project's working branch, oldest first.
        /// </summary>
        public async Task<int> RunListScansAsync(string projectName)
        {
            var project = await FindProjectAsync(projectName) ?? throw new ProjectNotFoundException($"The project {projectName} is not found");
            var branchId = await _connection.Projects.GetWorkingBranchAsync(project.Id);
            // A null list from the server is treated as empty, so nothing is printed and the exit
            // code is still Ok.
            var results = await _connection.Branches.GetScanResultsAsync(branchId) ?? Array.Empty<ScanResultModel>();
            foreach (var result in results.OrderBy(x => x.ScanDate))
            {
                // Ids are written straight to the console, not through the log callback.
                Console.WriteLine(result.Id);
            }
            return ExitCodes.Ok;
        }

        /// <summary>
        /// Writes the project's settings as a settings file (.aiproj).
        /// </summary>
        public async Task<int> RunExportProjectSettingsAsync(string projectName, SystemPath fileName)
        {
            var project = await FindProjectAsync(projectName) ?? throw new ProjectNotFoundException($"The project {projectName} is not found");
            // The settings are fetched by the project's SettingsId, mapped to the settings-file
            // model, and written as indented JSON.
            var scanSettings = await _connection.Projects.GetScanSettingsAsync(project.Id, project.SettingsId);
            var settings = _mapper.Map<AiprojSettingsFile>(scanSettings);
            await fileName.WriteAllTextAsync(JsonConvert.SerializeObject(settings, Formatting.Indented));
            _log($"The settings of the project {projectName} are exported to {fileName}", LogLevel.Information);
            return ExitCodes.Ok;
        }

        /// <summary>
        /// Gives the settings to the project they name, which is made when it does not exist.
        /// </summary>
        public async Task UpdateProjectSettingsAsync(AiprojSettingsFile settings)
        {
            var project = await FindProjectAsync(settings.ProjectName);
            // An existing project's id is reused. Otherwise the project is created from the file's
            // settings, and the full extended settings are still applied afterwards in both cases.
            var projectId = project?.Id ?? await _connection.Projects.CreateProjectAsync(new CreateProjectModel { Settings = _mapper.Map<ProjectSettingsUpdatedModel>(settings) });
            if (project == null)
            {
                _log($"The project {settings.ProjectName} is created", LogLevel.Information);
            }
            await _connection.Projects.UpdateProjectSettingsWithExtendedModelAsync(projectId, _mapper.Map<ExtendedProjectSettingsModel>(settings));
            _log($"The settings of the project {settings.ProjectName} are updated", LogLevel.Information);
        }

        /// <summary>
        /// Only errors that IsEnterpriseNotFoundException recognises turn into null; any other
        /// failure propagates to the caller.
        /// </summary>
        private async Task<ProjectModel> FindProjectAsync(string projectName)
        {
            try
            {
                return await _connection.Projects.GetProjectAsync(projectName);
            }
            catch (Exception exception) when (exception.IsEnterpriseNotFoundException())
            {
                return null;
            }
        }

        private async Task<ScanResultModel> GetScanResultAsync(Guid projectId, Guid scanResultId)
        {
            try
            {
                return await _connection.Projects.GetScanResultAsync(projectId, scanResultId);
            }
            catch (EnterpriseApiException exception) when (exception.StatusCode == HttpStatusCode.NotFound)
            {
                // A 404 means either the project or the scan result is missing, and the error type
                // tells which. A 404 with PROJECT_NOT_FOUND becomes ProjectNotFoundException, any
                // other 404 becomes ScanRemovedException, and errors other than 404 pass through
                // unchanged.
                if (exception.ErrorModel?.ErrorType == ApiErrorType.PROJECT_NOT_FOUND)
                {
                    throw new ProjectNotFoundException($"The project {projectId} is not found", exception);
                }
                throw new ScanRemovedException($"The scan result {scanResultId} is not found");
            }
        }

        /// <summary>
        /// A policy the server refuses is an invalid policy (exit code 17).
        /// </summary>
        private async Task SavePoliciesAsync(Guid projectId, SystemPath policyFilePath)
        {
            // The whole file is read as text and sent as it is, with policy checking switched on.
            // The content is not parsed here, so an invalid policy only shows up as the server's
            // 400 response.
            var policies = new SecurityPoliciesModel { CheckSecurityPolicyAccordance = true, SecurityPolicies = await policyFilePath.ReadAllTextAsync() };
            try
            {
                await _connection.Projects.SavePoliciesRulesAsync(projectId, policies);
            }
            catch (EnterpriseApiException exception) when (exception.StatusCode == HttpStatusCode.BadRequest)
            {
                // Only the server's message is kept; the caught exception is not attached as the
                // inner exception.
                throw new InvalidPoliciesException(exception.Message);
            }
        }

        /// <summary>
        /// The sources of the project's working branch replace the target folder's content.
        /// </summary>
        private async Task RestoreSourcesAsync(Guid projectId, SystemPath target)
        {
            // Sources are downloaded from the working branch, so the branch id is looked up first.
            var branchId = await _connection.Projects.GetWorkingBranchAsync(projectId);
            _log($"Restoring the sources into {target}", LogLevel.Information);
            await _connection.Store.DownloadSourcesAsync(projectId, branchId, target, null, null);
        }

        /// <summary>
        /// Takes the scan events of the given project or scan result from now on, so that none is
        /// missed while the scan starts.
        /// </summary>
        private async Task SubscribeAsync(Guid id)
        {
            var notifications = _connection.Notifications;
            // The connection is opened on every call to SubscribeAsync, and each command calls
            // SubscribeAsync at most once.
            await notifications.ConnectAsync();
            var ids = new[] { id };
            // Each handler only queues the message and does no filtering; WaitForScanAsync does
            // the matching by scan result id. The result of TryWrite is ignored.
            await notifications.SubscribeOnMessageAsync<ScanEnqueuedMessage>(NotificationsConstants.ScanEnqueuedNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
            await notifications.SubscribeOnMessageAsync<ScanDequeuedMessage>(NotificationsConstants.ScanDequeuedNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
            await notifications.SubscribeOnMessageAsync<ScanStartedMessage>(NotificationsConstants.ScanStartedNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
            await notifications.SubscribeOnMessageAsync<ScanProgressMessage>(NotificationsConstants.ScanProgressNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
            await notifications.SubscribeOnMessageAsync<ScanCompletedMessage>(NotificationsConstants.ScanCompletedNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
            await notifications.SubscribeOnMessageAsync<ScanResultRemovedMessage>(NotificationsConstants.ScanResultRemovedNotificationName, x => _scanMessages.Writer.TryWrite(x), ids);
        }

        /// <summary>
        /// Prints the scan's progress from its notifications until it ends and gives its last stage;
        /// a removed or dequeued scan throws. When no notification comes for a while, the server is
        /// asked for the progress.
        /// </summary>
        private async Task<Stage> WaitForScanAsync(Guid projectId, Guid scanResultId)
        {
            while (true)
            {
                object message;
                // A new token on each pass limits one read to ProgressPollInterval; the using
                // block disposes it before the message is handled.
                using (var timeout = new CancellationTokenSource(ProgressPollInterval))
                {
                    try
                    {
                        message = await _scanMessages.Reader.ReadAsync(timeout.Token);
                    }
                    catch (OperationCanceledException) when (timeout.IsCancellationRequested)
                    {
                        // Only the timeout's own cancellation is caught. The server is then polled
                        // directly, so a scan that ends without a completion event is still
                        // noticed within about one poll interval.
                        var progress = await _connection.Projects.GetScanProgressAsync(projectId, scanResultId);
                        PrintProgress(progress);
                        if (IsFinished(progress.Stage))
                        {
                            return progress.Stage;
                        }
                        // The scan is not finished yet, so the loop waits again with a new
                        // timeout.
                        continue;
                    }
                }

                // Events for other scans, which a project-level subscription can deliver, match no
                // case and are dropped before the loop waits again.
                switch (message)
                {
                    case ScanEnqueuedMessage enqueued when enqueued.ScanResultId == scanResultId:
                        // An enqueued event carries no progress, so an InQueued model is built
                        // just for printing.
                        PrintProgress(new ScanProgressModel { Stage = Stage.InQueued });
                        break;
                    case ScanStartedMessage started when started.ScanResultId == scanResultId:
                        _log($"The scan {scanResultId} is taken by the agent {started.AgentId}", LogLevel.Information);
                        break;
                    case ScanProgressMessage progress when progress.ScanResultId == scanResultId:
                        PrintProgress(progress.Progress);
                        break;
                    case ScanCompletedMessage completed when completed.ScanResultId == scanResultId:
                        // The stage from the completion event is returned without asking the
                        // server again; CompleteAsync then fetches the statistics.
                        return completed.Stage;
                    case ScanDequeuedMessage dequeued when dequeued.ScanResultId == scanResultId:
                        throw new ScanDequeuedException($"The scan {scanResultId} is removed from the queue");
                    case ScanResultRemovedMessage removed when removed.ScanResultId == scanResultId:
                        throw new ScanRemovedException($"The scan result {scanResultId} is removed");
                }
            }
        }

        /// <summary>
        /// Prints the result, writes the reports and gives the exit code: a failed or stopped scan
        /// throws (exit code 100).
        /// </summary>
        private async Task<int> CompleteAsync(Guid projectId, Guid scanResultId, Stage stage)
        {
            // These checks run before any statistics are read, so a failed or stopped scan writes
            // no reports.
            if (stage == Stage.Failed)
            {
                throw new FailedScanException($"The scan {scanResultId} failed");
            }
            if (stage == Stage.Aborted)
            {
                throw new ScanStoppedException($"The scan {scanResultId} is stopped");
            }

            // A result without statistics is replaced by a default instance, so the summary line
            // below prints default values instead of failing on null.
            var statistic = (await GetScanResultAsync(projectId, scanResultId)).Statistic ?? new();
            var levels = new[] { IssueLevel.High, IssueLevel.Medium, IssueLevel.Low, IssueLevel.Potential };
            // counts lines up with levels by index, and the Select index i picks the matching
            // count. For example, Medium at i = 1 prints statistic.Medium.
            var counts = new[] { statistic.High, statistic.Medium, statistic.Low, statistic.Potential };
            // Each level name is localized, with the enum name as the fallback, and the line ends
            // with the number of files scanned out of the total.
            _log($"{StageText(new ScanProgress(stage))}: {string.Join(", ", levels.Select((level, i) => $"{Text(LocalizationHelper.GetLocalizationKey(level), level.ToString())} {counts[i]}"))}; " +
                 $"{statistic.FilesScanned} of {statistic.FilesTotal} files scanned", LogLevel.Information);

            // Reports are written before the exit code is chosen, so they exist for passing scans
            // and for scans that violate the policy alike.
            await WriteReportsAsync(projectId, scanResultId);

            // Only PolicyState.Rejected counts as a violation; every other state counts as
            // passing.
            var policyViolated = statistic.PolicyState == PolicyState.Rejected;
            if (stage == Stage.CompletedWithError)
            {
                // For example, CompletedWithError with Rejected gives
                // FailedPoliciesAndNotCriticalError, while Done or Completed with Rejected gives
                // PoliticApproved.
                return policyViolated ? ExitCodes.FailedPoliciesAndNotCriticalError : ExitCodes.NotCriticalErrorReceived;
            }
            return policyViolated ? ExitCodes.PoliticApproved : ExitCodes.Ok;
        }

        /// <summary>
        /// Each selected template's report goes to the reports folder, and with
        /// --save-reports-on-server also to the scan result on the server.
        /// </summary>
        private async Task WriteReportsAsync(Guid projectId, Guid scanResultId)
        {
            // && binds tighter than ||, so nothing is done when there are no templates, or when
            // there is no reports folder and saving on the server is off.
            if (_reportTemplates.Count == 0 || _reportsFolder.IsEmpty() && !_saveReportsOnServer)
            {
                return;
            }

            // Reports are first collected in a random temporary folder, so one set of files can
            // both be copied locally and uploaded. The finally block removes the folder even when
            // a report fails.
            var folder = SystemPath.CreateRandomTempDirectory();
            try
            {
                foreach (var template in _reportTemplates)
                {
                    var model = new ReportGenerateModel
                    {
                        ProjectId = projectId,
                        ScanResultId = scanResultId,
                        LocaleId = _localization.CurrentCulture.Name,
                        Parameters = new UserReportParametersModel { ReportTemplateId = template.Id }
                    };
                    // await using disposes both the report stream and the file at the end of each
                    // iteration.
                    await using var report = await _connection.Projects.GenerateReportAsync(model);
                    // The file is named after OutputFileName when it has non-whitespace text, and
                    // after the template Name otherwise, so two templates that resolve to the same
                    // name target the same file.
                    await using var file = folder.Append(string.IsNullOrWhiteSpace(template.OutputFileName) ? template.Name : template.OutputFileName).CreateFile();
                    await report.CopyToAsync(file);
                }

                if (!_reportsFolder.IsEmpty())
                {
                    // The reports folder is created if needed before each generated file is copied
                    // into it under the same name.
                    _reportsFolder.CreateDirectoryIfNotExists();
                    foreach (var file in folder.EnumerateFiles())
                    {
                        file.CopyFile(_reportsFolder.Append(file.GetName()), true);
                        _log($"The report {_reportsFolder.Append(file.GetName())} is written", LogLevel.Information);
                    }
                }
                if (_saveReportsOnServer)
                {
                    // The whole temporary folder is uploaded to the scan result in a single call.
                    await _connection.Store.UploadReportsAsync(projectId, scanResultId, folder, null);
                    _log($"The reports are saved on the server", LogLevel.Information);
                }
            }
            finally
            {
                // The temporary folder is removed whether report writing succeeded or threw.
                folder.TryDelete();
            }
        }

        private static bool IsFinished(Stage stage)
        {
            // Done counts as finished alongside the completion stages. CompleteAsync tests only
            // Failed, Aborted and CompletedWithError, so it treats Done like Completed.
            return stage is Stage.Done or Stage.Completed or Stage.CompletedWithError or Stage.Failed or Stage.Aborted;
        }

        /// <summary>
        /// Prints the stage under its localized name with its progress (none in the queue), once per
        /// change; the end of a scan is printed with its result.
        /// </summary>
        private void PrintProgress(ScanProgressModel progress)
        {
            // Finished stages return early and leave _lastProgress unchanged.
            if (IsFinished(progress.Stage))
            {
                return;
            }

            var line = StageText(new ScanProgress(progress.Stage, progress.SubStage, progress.Value));
            if (progress.Stage != Stage.InQueued)
            {
                // A running stage gets its formatted value appended, while InQueued prints only
                // the stage text.
                line += " " + ProgressFormatHelper.FormatProgress(progress.Value);
            }
            // Because the whole text is compared, a new substage or a new value prints a line, but
            // repeated polls with the same progress do not.
            if (line != _lastProgress)
            {
                _lastProgress = line;
                _log(line, LogLevel.Information);
            }
        }

        private string StageText(ScanProgress progress)
        {
            // The stage's enum name is the fallback when no localized text exists.
            return Text(LocalizationHelper.GetLocalizationKey(progress), progress.Stage.ToString());
        }

        /// <summary>
        /// The localized string of the key; the fallback with --nolocalize or when there is none.
        /// </summary>
        private string Text(string key, string fallback)
        {
            // For example, with --nolocalize the lookup is skipped, and the High level prints as
            // its enum name, High.
            return !CommandParameters.NoLocalize && _localization.TryGetValue(key, out var text) ? text : fallback;
        }
    }
}
