/*
 * Declares the flow operations a scan agent can run: by project name, by an existing scan result,
 * listing and comparing scans, and exporting settings, plus updating, validating and preparing
 * settings. The run methods return an integer exit code.
 */
using Messages.DataContracts;
using System;
using System.Threading.Tasks;

namespace AI.Common.Interfaces
{
    public interface IFlowProcessor
    {
        Task<int> RunByProjectName(string projectName);

        Task<int> RunByScanResult(Guid projectId, Guid scanResultId);

        Task<int> RunListScans(string projectName);

        Task<int> RunCompareScans(string projectName, Guid scanResultId, Guid otherScanResultId);

        Task<int> RunExportProjectSettings(string projectName, string fileName);

        Task UpdateProjectSettings(ProjectSettingsFile settings);

        Task ValidateAutocheckSettingsAsync(IScanSettings settings, bool isFromFile = false);

        void PrepareSettings(ProjectSettingsFile settings);
    }
}
