using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Threading.Tasks;
using AI.Common.Exceptions;
using AI.Common.Interfaces;
using AI.Localization;
using Messages.Common;
using Messages.DataContracts;
using Messages.DataContracts.Validation;
using Messages.Enums;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AI.Common.BaseScanAgent
{
    /// <summary>
    /// Main abstract class of the unmanaged Scan Agent
    /// </summary>
    public abstract class BaseScanProcessor
    {
        #region Members

        /// <summary>
        /// Store the localization
        /// </summary>
        protected readonly ILocalization _localization;

        /// <summary>
        /// Selected report template
        /// </summary>
        protected ReportTemplate SelectedReportTemplate;

        #endregion

        #region Abstract methods

        /// <summary>
        /// Create the flow processor
        /// </summary>
        /// <returns>The flow processor</returns>
        public abstract Task<IFlowProcessor> CreateAsync();

        /// <summary>
        /// Create the flow processor with custom parameters
        /// </summary>
        /// <param name="scanTarget">Path to the file or folder to be scanned</param>
        /// <param name="politicsPath">Path to the politics file</param>
        /// <param name="reportsFolder">Reports folder's path</param>
        /// <param name="reports">Reports selector</param>
        /// <param name="saveReportsOnServer">True if need to save reports on server</param>
        /// <returns>The flow processor</returns>
        public abstract Task<IFlowProcessor> CreateAsync(string scanTarget, string politicsPath, string reportsFolder = null, string reports = null, bool saveReportsOnServer = false);

        /// <summary>
        /// The log action for scan progress notifications
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="messageLogLevel">The message log level</param>
        public abstract void ScanProgressLogAction(string message, LogLevel messageLogLevel);

        /// <summary>
        /// Gets the selected report template
        /// </summary>
        /// <returns></returns>
        protected abstract Task<ReportTemplate> GetSelectedReportTemplateAsync();

        /// <summary>
        /// Gets the settings
        /// </summary>
        /// <param name="json">JSON settings</param>
        /// <returns>The settings</returns>
        protected abstract Task<AiprojSettingsFile> GetSettingsWithStartupParametersAsync(string json);

        #endregion

        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="localization">The localization</param>
        protected BaseScanProcessor(ILocalization localization)
        {
            _localization = localization;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Run the scan with custom parameters
        /// </summary>
        /// <param name="scanTarget">Path to the file or folder to be scanned</param>
        /// <param name="politicsPath">Path to the politics file</param>
        /// <param name="projectName"> Project name </param>
        /// <param name="reportsFolder">Reports folder's path</param>
        /// <param name="reports">Reports selector</param>
        /// <param name="saveReportsOnServer">True if need to save reports on server features</param>
        /// <param name="createProjectIfNotExist">Create a project if not exist by name</param>
        /// <returns>The exit code</returns>
        public async Task<int> RunAsync(string scanTarget, string politicsPath, string projectName, string reportsFolder, string reports, bool saveReportsOnServer, bool createProjectIfNotExist)
        {
            // Task.Run moves CreateAsync onto the thread pool, so any synchronous work it does
            // before its first await does not run on the caller's thread.
            var flowProcessor = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);
            // The third argument is false here, unlike the settings-file path, which passes true.
            return await flowProcessor.RunByProjectNameAsync(projectName, createProjectIfNotExist, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Initialize report template 
        /// </summary>
        /// <returns>True when success</returns>
        public async Task<bool> InitReportTemplateAsync()
        {
            // Report options are optional; with neither a folder nor a report selector given, no
            // template is needed and SelectedReportTemplate stays unset.
            if (string.IsNullOrWhiteSpace(CommandParameters.ReportsFolder) && string.IsNullOrWhiteSpace(CommandParameters.Reports))
            {
                return true;
            }

            var selectedTemplate = await GetSelectedReportTemplateAsync();

            if (selectedTemplate == null)
            {
                Console.WriteLine("Invalid --report-type value. The report template is not found");
                // False tells the caller the --report-type value matched no template;
                // SelectedReportTemplate keeps its earlier value.
                return false;
            }

            SelectedReportTemplate = selectedTemplate;

            return true;
        }

        /// <summary>
        /// Run the scan with custom parameters
        /// </summary>
        /// <param name="scanTarget">Path to the file or folder to be scanned</param>
        /// <param name="politicsPath">Path to the politics file</param>
        /// <param name="projectId">The project id</param>
        /// <param name="scanResultId">The scan result id</param>
        /// <param name="reportsFolder">Reports folder's path</param>
        /// <param name="reports">Reports selector</param>
        /// <param name="saveReportsOnServer">True if need to save reports on server</param>
        /// <returns>The exit code</returns>
        public async Task<int> RunByExistsScanResultAsync(string scanTarget, string politicsPath, Guid projectId, Guid scanResultId, string reportsFolder, string reports, bool saveReportsOnServer)
        {
            var flowProcessor = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);

            return await flowProcessor.RunByScanResultAsync(projectId, scanResultId).ConfigureAwait(false);
        }

        /// <summary>
        /// Run the scan with project settings file and user input
        /// </summary>
        /// <param name="scanTarget">Path to the file or folder to be scanned</param>
        /// <param name="politicsPath">Path to the politics file</param>
        /// <param name="projectSettingsPath">Path to the .aiproj file</param>
        /// <param name="reportsFolder">Reports folder's path</param>
        /// <param name="reports">Reports selector</param>
        /// <param name="saveReportsOnServer">True if need to save reports on server</param>
        /// <returns>The exit code</returns>
        public async Task<int> RunWithSettingsFileAsync(string scanTarget, string politicsPath, string projectSettingsPath, string reportsFolder, string reports, bool saveReportsOnServer)
        {
            // 1000 is a sentinel meaning "no outcome yet"; each later stage runs only while
            // exitCode still holds it, so any other value skips the remaining steps.
            var exitCode = 1000;
            var flowProcessor = await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);

            AiprojSettingsFile settings = null;
            try
            {
                settings = await GetSettingsWithDefaultsAsync(projectSettingsPath).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ScanProgressLogAction(ex.Message, LogLevel.Error);
                ScanProgressLogAction("An unexpected error occurred while parsing the settings file", LogLevel.Error);
                // Parse failures of any kind, including a missing file or an empty one, end with
                // exit code 5 and skip validation, the settings update and the scan.
                exitCode = 5;
            }

            if (exitCode == 1000)
            {
                // A failure here sets exit code 5, and the project-name check is skipped when
                // ValidateSettings already fails because && short-circuits.
                if (!(AiprojFileHelper.ValidateSettings(settings) && ValidateProjectName(settings.ProjectName)))
                {
                    exitCode = 5;
                }
                else
                {
                    // This call runs only when validation above passes; settings is non-null here
                    // since parsing succeeded.
                    await flowProcessor.ValidateAutocheckSettingsAsync(settings, true).ConfigureAwait(false);
                }
            }

            if (exitCode == 1000)
            {
                try
                {
                    // The project settings are pushed to the server before the scan starts, so the
                    // scan runs with the settings from the file.
                    await flowProcessor.UpdateProjectSettingsAsync(settings).ConfigureAwait(false);
                }
                catch (ProjectScanIsAlreadyRunningException projectScanIsAlreadyRunningException)
                {
                    ScanProgressLogAction(projectScanIsAlreadyRunningException.Message, LogLevel.Error);
                    // A scan already running on the project returns 31 at once, before the
                    // scan-off check.
                    return 31;
                }

                // With ScanOff the settings update alone counts as success and no scan is started.
                if (CommandParameters.ScanOff)
                {
                    exitCode = 0;
                }
                else
                {
                    Console.WriteLine($"Scanning the \"{settings.ProjectName}\" project");
                    // The project must already exist at this point (createProjectIfNotExist is
                    // false), and the third argument is true on this path only.
                    exitCode = await flowProcessor.RunByProjectNameAsync(settings.ProjectName, false, true).ConfigureAwait(false);
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Update policy for project
        /// </summary>
        /// <param name="projectName">The project name</param>
        /// <param name="policyFilePath">The path to the policy file</param>
        public async Task<int> UpdatePolicyAsync(string projectName, string policyFilePath)
        {
            var flowProcessor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await flowProcessor.UpdatePolicyAsync(projectName, policyFilePath);
        }

        /// <summary>
        /// Get the scan info
        /// </summary>
        /// <param name="projectID">The project id</param>
        /// <param name="scanResultID">The scan result id</param>
        public async Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID)
        {
            var flowProcessor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await flowProcessor.GetScanInfoAsync(projectID, scanResultID);
        }

        /// <summary>
        /// Get the list of scans
        /// </summary>
        /// <param name="projectName">The project name</param>
        public async Task<int> RunListScansAsync(string projectName)
        {
            var flowProcessor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await flowProcessor.RunListScansAsync(projectName).ConfigureAwait(false);
        }

        /// <summary>
        /// Run the scans compare
        /// </summary>
        /// <param name="projectName">The name of the project</param>
        /// <param name="scanResultId">The ID of the scan result 1</param>
        /// <param name="otherScanResultId">The ID of the scan result 2</param>
        public async Task<int> RunCompareScansAsync(string projectName, Guid scanResultId, Guid otherScanResultId)
        {
            var flowProcessor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await flowProcessor.RunCompareScansAsync(projectName, scanResultId, otherScanResultId).ConfigureAwait(false);
        }

        /// <summary>
        /// Export project settings
        /// </summary>
        /// <param name="projectName">The name of the project</param>
        /// <param name="fileName">The name of the settings file</param>
        public async Task<int> RunExportProjectSettingsAsync(string projectName, string fileName)
        {
            var flowProcessor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await flowProcessor.RunExportProjectSettingsAsync(projectName, fileName).ConfigureAwait(false);
        }

        #endregion

        private async Task<AiprojSettingsFile> GetSettingsWithDefaultsAsync(string projectSettingsPath)
        {
            var json = await File.ReadAllTextAsync(projectSettingsPath);
            // An empty or whitespace-only file is rejected before JSON parsing, so it gives a
            // clear message instead of a parser error.
            if (string.IsNullOrWhiteSpace(json))
            {
                throw new InvalidSettingsException("Empty settings file");
            }
            return await GetSettingsWithStartupParametersAsync(json);
        }
        /// <summary>
        /// Converts each top-level JSON property on its own to the matching AiprojSettingsFile
        /// property type, so every bad field is reported together instead of stopping at the first
        /// one.
        /// </summary>
        protected static void ValidateJson(JObject json)
        {
            var errors = new Dictionary<string, Exception>();

            // Lookup is case-insensitive by lowercasing; keys start as the C# property names, e.g.
            // "projectname".
            var properties = typeof(AiprojSettingsFile).GetProperties()
                    .ToDictionary(x => x.Name.ToLower(), x => x);
            foreach (var pi in properties.Values.ToArray())
            {
                foreach (JsonPropertyAttribute attr in pi.GetCustomAttributes(typeof(JsonPropertyAttribute), false))
                {
                    // JsonProperty names are added next to the C# names, so both spellings resolve
                    // to the same property; a clash overwrites the earlier entry.
                    properties[attr.PropertyName.ToLower()] = pi;
                }
            }
            foreach (var property in json.Properties())
            {
                try
                {
                    // An unknown JSON property throws KeyNotFoundException here, and that is
                    // recorded as an error for the field.
                    var pi = properties[property.Name.ToLower()];
                    var jsonConverters = pi.GetCustomAttributes(typeof(JsonConverterAttribute), false)
                        .Select(c =>
                    {
                        JsonConverterAttribute jsonConverterAttribute = (JsonConverterAttribute)c;
                        // Converters declared with JsonConverter on the property are rebuilt, so
                        // the trial conversion uses the same rules as real deserialization.
                        return (JsonConverter)Activator.CreateInstance(jsonConverterAttribute.ConverterType, jsonConverterAttribute.ConverterParameters);
                    }).ToList();
                    property.Value.ToObject(pi.PropertyType,
                        JsonSerializer.Create(new JsonSerializerSettings { Converters = jsonConverters }));
                }
                catch (Exception err)
                {
                    // Keyed by the property name as written in the JSON; a name that repeats with
                    // different case overwrites the earlier error.
                    errors[property.Name] = err;
                }
            }
            if (errors.Any())
            {
                // Adds a plural "s" only when more than one field failed, e.g. 2 errors gives
                // "Errors occurred".
                var arg = errors.Count > 1 ? "s" : "";
                Console.WriteLine($"Error{arg} occurred when parsing the settings file:");
                foreach (var error in errors)
                {
                    Console.WriteLine($"     Field \"{error.Key}\": {error.Value.Message}");
                }
                // Every field error is printed before the throw, and the AggregateException
                // carries all of them.
                throw new AggregateException("Parsing error", errors.Values);
            }
        }
        private bool ValidateProjectName(string projectName)
        {
            var result = ProjectValidator.ValidateName(projectName);
            // Prints the specific rule that was broken; a result value not listed below prints
            // only the general message.
            if (result != ProjectNameValidationResult.None)
            {
                Console.WriteLine("Incorrect project name");
                switch (result)
                {
                    case ProjectNameValidationResult.NullOrEmpty:
                        Console.WriteLine("Cannot be empty");
                        break;
                    case ProjectNameValidationResult.HasLeadingOrTrailingSpaces:
                        Console.WriteLine("No leading or trailing spaces");
                        break;
                    case ProjectNameValidationResult.ExceedsMaximumLength:
                        // 255 is the maximum project name length stated to the user.
                        Console.WriteLine($"Up to {255} characters");
                        break;
                }
                return false;
            }

            return true;
        }
        private static string PrepareFileFormat(string format)
        {
            // Strips a leading "*." mask, e.g. "*.java" becomes "java"; other input comes back
            // unchanged, and null input throws.
            if (format.StartsWith("*."))
            {
                return format.Remove(0, 2);
            }
            return format;
        }
    }
}
