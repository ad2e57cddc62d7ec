namespace AI.Common.Interfaces
{
    using Messages.DataContracts;

    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Server-side tasks started from the console; methods returning int give an exit code.
    /// </summary>
    public interface IFlowProcessor
    {
        /// <summary>
        /// Run a scan by project name
        /// </summary>
        Task<int> RunByProjectNameAsync(string projectName, bool createProjectIfNotExist, bool usedAiprojSettingsFile = false);

        /// <summary>
        /// Run a scan by id of project and of scan result
        /// </summary>
        Task<int> RunByScanResultAsync(Guid projectId, Guid scanResultId);

        /// <summary>
        /// Update a scan policy
        /// </summary>
        Task<int> UpdatePolicyAsync(string projectName, string policyFilePath);

        /// <summary>
        /// Get a scan result item data.
        /// </summary>
        Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID);

        /// <summary>
        /// Get the list of available scan results by projectName
        /// </summary>
        Task<int> RunListScansAsync(string projectName);

        /// <summary>
        /// Compare two scan results.
        /// </summary>
        Task<int> RunCompareScansAsync(string projectName, Guid scanResultId, Guid otherScanResultId);

        /// <summary>
        /// Export project settings to json file.
        /// </summary>
        Task<int> RunExportProjectSettingsAsync(string projectName, string fileName);

        /// <summary>
        /// Update project settings.
        /// </summary>
        Task UpdateProjectSettingsAsync(AiprojSettingsFile settings);
        
        /// <summary>
        /// Validates the autocheck settings asynchronously.
        /// </summary>
        /// <param name="settings">The settings.</param>
        Task ValidateAutocheckSettingsAsync(IScanSettings settings, bool isFromFile = false);

        /// <summary>
        /// Validates the autocheck settings asynchronously.
        /// </summary>
        /// <param name="settings">The settings.</param>
        Task ValidateAutocheckSettingsAsync(AiprojSettingsFile settings, bool isFromFile = false);
    }
}
