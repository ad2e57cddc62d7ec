/*
 * Builds the command-line root command for the scan agent by attaching each option exposed by a
 * CmdOptions instance. All registration happens inside the constructor, so RootCommand is fully
 * populated once construction returns and callers can parse against it with no further setup. The
 * CmdOptions instance is only read during construction and is not kept afterwards.
 */
using System.CommandLine;

namespace AI.ScanAgent.Common.CommandLineHandling;

public class CmdCommands
{
    /// <summary>
    /// Get-only and created at initialisation, so every Add call in AddOptions targets this one
    /// instance; the string is the command's description.
    /// </summary>
    public RootCommand RootCommand { get; } = new("Application Inspector Scan Agent");

    public CmdCommands(CmdOptions options)
    {
        AddOptions(options);
    }

    /// <summary>
    /// Registers each option on RootCommand, one Add call per option, in the order written.
    /// </summary>
    private void AddOptions(CmdOptions options)
    {
        RootCommand.Add(options.AgentIdOption);
        RootCommand.Add(options.SynchronizeWithOtherInstancesOption);
        RootCommand.Add(options.SaveReportsOnServerOption);
        RootCommand.Add(options.SettingsExportFileOption);
        RootCommand.Add(options.LogLevelOption);
        RootCommand.Add(options.ProjectNameOption);
        RootCommand.Add(options.FullScanOption);
        RootCommand.Add(options.PoliticsPathOption);
        RootCommand.Add(options.ProjectSettingsPathOption);
        RootCommand.Add(options.ReportsFolderOption);
        RootCommand.Add(options.ScanTargetOption);
        RootCommand.Add(options.NeedRestoreSourcesOption);
        RootCommand.Add(options.ReportsOption);
        RootCommand.Add(options.GenerateWafPatchOption);
        RootCommand.Add(options.VersionOption);
        RootCommand.Add(options.ScanOffOption);
        RootCommand.Add(options.ListScanResultsOption);
        RootCommand.Add(options.NoLocalizeOption);
        RootCommand.Add(options.NoClearCacheOption);
        RootCommand.Add(options.IsDebugOption);
        RootCommand.Add(options.IncrementalOption);
        RootCommand.Add(options.ShortScanResultIdOption);
        RootCommand.Add(options.OtherScanResultIdOption);
        RootCommand.Add(options.RunByServiceOption);
        RootCommand.Add(options.DownloadDependenciesPythonOption);
        RootCommand.Add(options.ProjectIdOption);
        RootCommand.Add(options.ScanResultIdOption);
        RootCommand.Add(options.ServerUriOption);
        RootCommand.Add(options.AccessTokenOption);
        RootCommand.Add(options.ReportAdditionalDataOption);
    }
}
