/*
 * Declares the scan agent's top-level operations, selected either by project name or by project
 * and scan-result ids. Every operation except UpdateProjectSettingsAsync returns an int result.
 * ServerHost can be both read and set.
 */
using AI.Domain.SettingsFile;

using AI.Common.PathUtils;
using System;
using System.Threading.Tasks;

namespace AI.ScanAgent.Common.Interfaces
{
    public interface IFlowProcessor
    {
        string ServerHost { get; set; }
        Task<int> RunByProjectNameAsync(string projectName, bool createProjectIfNotExist, bool usedAiprojSettingsFile = false, bool onlyUpload = false);
        Task<int> RunByScanResultAsync(Guid projectId, Guid scanResultId, SystemPath scanTarget, bool incremental);
        Task<int> UpdatePolicyAsync(string projectName, SystemPath policyFilePath);
        Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID);
        Task<int> RunListScansAsync(string projectName);
        Task<int> RunExportProjectSettingsAsync(string projectName, SystemPath fileName);
        Task UpdateProjectSettingsAsync(AiprojSettingsFile settings);
    }
}
