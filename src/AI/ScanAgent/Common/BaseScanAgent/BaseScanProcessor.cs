/*
 * Base for scan processors. Subclasses build an IFlowProcessor through CreateAsync, and each
 * public Run, Update or Get method creates one on the thread pool and passes its call to it.
 * Before a run, InitReportTemplatesAsync turns the report options in CommandParameters into a set
 * of ReportType values. It then fetches one template per type for the current culture and stores
 * the result in SelectedReportTemplates. CommandParameters must be filled in before these methods
 * are called.
 */
using AI.Common.PathUtils;
using AI.Domain.Report;
using AI.Domain.Report.Enums;
using AI.Localization.Contracts;
using AI.ScanAgent.Common.CommandLineHandling;
using AI.ScanAgent.Common.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.BaseScanAgent
{
    public abstract class BaseScanProcessor
    {
        #region Fields

        /// <summary>
        /// Used only to read the current culture. The instance must also implement
        /// ITargetedLocalization&lt;string&gt;, or the explicit cast in
        /// GetSelectedReportTemplatesAsync throws InvalidCastException.
        /// </summary>
        private readonly AI.Localization.ILocalization _localization;

        #endregion Fields

        #region CONSTUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseScanProcessor"/> class.
        /// </summary>
        /// <param name="localization">The localization.</param>
        protected BaseScanProcessor(AI.Localization.ILocalization localization)
        {
            _localization = localization;
        }

        #endregion CONSTUCTOR

        #region Public methods

        public abstract Task<IFlowProcessor> CreateAsync();
        public abstract Task<IFlowProcessor> CreateAsync(SystemPath scanTarget, SystemPath politicsPath, SystemPath reportsFolder = default, string reports = null, bool saveReportsOnServer = false);

        /// <summary>
        /// Wrapped method for scanning the specified project
        /// </summary>
        public async Task<int> RunAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            string projectName,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer,
            bool createProjectIfNotExist)
        {
            // Task.Run given an async delegate returns the unwrapped task, so awaiting it yields
            // the IFlowProcessor itself, built on a thread pool thread.
            var manager = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer));

            return await manager.RunByProjectNameAsync(projectName, createProjectIfNotExist, false);
        }

        public abstract void ScanProgressLogAction(string message, LogLevel messageLogLevel);

        public async Task<bool> InitReportTemplatesAsync()
        {
            // With neither a reports folder nor a report list there is nothing to prepare, so the
            // call succeeds and SelectedReportTemplates is left unchanged.
            if (CommandParameters.ReportsFolder.IsEmpty() && string.IsNullOrWhiteSpace(CommandParameters.Reports))
            {
                return true;
            }

            var selectedReportTypes = GetSelectedReportTypes();

            var selectedReportTemplates = await GetSelectedReportTemplatesAsync(selectedReportTypes);

            // The collection is empty when no token parsed and the user set no report type; for
            // example "foo,bar" alone yields no types, no templates and false.
            if (selectedReportTemplates.IsNullOrEmpty())
            {
                Console.WriteLine("Invalid --report-type value. The report template is not found");
                return false;
            }

            SelectedReportTemplates = selectedReportTemplates;
            return true;
        }

        private IReadOnlyCollection<ReportType> GetSelectedReportTypes()
        {
            var selectedReportTypes = new HashSet<ReportType>();

            // Tokens match enum names case-insensitively, and unknown tokens are dropped without
            // notice. A token that is not an enum name but equals HTML maps to PlainReport. The
            // HashSet removes repeats, so "html,plainreport" gives a single entry when HTML is not
            // itself a ReportType name.
            foreach (var type in CommandParameters.Reports.Split(','))
            {
                if (Enum.TryParse(type, true, out ReportType reportType))
                {
                    selectedReportTypes.Add(reportType);
                }
                else if (string.Equals(type, "HTML", StringComparison.OrdinalIgnoreCase))
                {
                    selectedReportTypes.Add(ReportType.PlainReport);
                }
            }

            // The user's explicit report type is added to the types from the list and does not
            // replace them.
            if (CommandParameters.ReportTypeHasBeenSetByUser)
            {
                selectedReportTypes.Add(CommandParameters.ReportType);
            }

            return selectedReportTypes;
        }

        private async Task<IReadOnlyCollection<ReportTemplate>> GetSelectedReportTemplatesAsync(IReadOnlyCollection<ReportType> reportTypes)
        {
            var culture = ((ITargetedLocalization<string>)_localization).CurrentCulture;
            var selectedTemplates = new List<ReportTemplate>();

            // Templates are fetched one after another, each awaited before the next starts.
            foreach (var type in reportTypes)
            {
                selectedTemplates.Add(await GetReportTemplateAsync(culture, type));
            }

            return selectedTemplates;
        }

        /// <summary>
        /// Set only when InitReportTemplatesAsync succeeds and null before that, so subclasses
        /// should read it only after that call.
        /// </summary>
        protected IReadOnlyCollection<ReportTemplate> SelectedReportTemplates { get; set; }
        protected abstract Task<ReportTemplate> GetReportTemplateAsync(CultureInfo culture, ReportType reportType);

        public async Task<int> RunByExistsScanResultAsync(SystemPath scanTarget,
            SystemPath politicsPath,
            Guid projectId,
            Guid scanResultId,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer)
        {
            var manager = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer));

            // The incremental flag comes from CommandParameters, not from this method's arguments.
            return await manager.RunByScanResultAsync(projectId, scanResultId, scanTarget, CommandParameters.Incremental);
        }

        public async Task<int> UpdatePolicyAsync(string projectName, SystemPath policyFilePath)
        {
            // The parameterless factory serves operations that need no scan target, policies path
            // or reports settings.
            var manager = await Task.Run(() => CreateAsync());

            return await manager.UpdatePolicyAsync(projectName, policyFilePath);
        }

        public async Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID)
        {
            var manager = await Task.Run(() => CreateAsync());

            return await manager.GetScanInfoAsync(projectID, scanResultID);
        }

        public async Task<int> RunListScansAsync(string projectName)
        {
            var manager = await Task.Run(() => CreateAsync());

            return await manager.RunListScansAsync(projectName);
        }

        public abstract Task<int> RunWithSettingsFileAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            SystemPath projectSettingsPath,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer);

        public async Task<int> RunExportProjectSettingsAsync(string projectName, SystemPath fileName)
        {
            var manager = await Task.Run(() => CreateAsync());

            return await manager.RunExportProjectSettingsAsync(projectName, fileName);
        }

        #endregion Public methods
    }
}
