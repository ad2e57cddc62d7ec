/*
 * Typed form of the command-line settings, with ids as nullable Guids, paths as SystemPath, and
 * reports as both a name collection and a ReportType. Unlike CmdState, it sets some defaults and
 * has extra fields such as Status, NoWait, PolicySettingsPath and FileExclusionsPath.
 */
using AI.Common.PathUtils;
using AI.Domain.Report.Enums;
using System;
using System.Collections.Generic;

namespace AI.ScanAgent.Common.CommandLineHandling
{
    public class CommandParameters
    {
        /// <summary>
        /// Guid? lets "no id given" (null) be told apart from Guid.Empty.
        /// </summary>
        public Guid? AgentId;
        public bool Version;
        public bool NeedRestoreSources = false;
        public bool NoLocalize;
        public SystemPath PoliticsPath;
        public string LogLevel;
        public string ProjectName;
        public SystemPath ProjectSettingsPath;
        public SystemPath PolicySettingsPath;
        public bool Status;
        public bool CreateProjectIfNotExist;
        public SystemPath ReportsFolder;
        public bool SaveReportsOnServer = false;
        public SystemPath ScanTarget;
        public Guid? ProjectId;
        public Guid? ScanResultId;
        public bool NoWait;
        public bool ListScanResults;
        public bool RunByService;
        public string SettingsExportFile;
        public IReadOnlyCollection<string> Reports;
        public bool GenerateWafPatch;
        public string[] UserReportNames;
        public bool ReportTypeHasBeenSetByUser = false;
        public bool ScanOff;
        /// <summary>
        /// Starts true, matching the default of the --incremental option.
        /// </summary>
        public bool Incremental = true;
        /// <summary>
        /// Starts as HTML; ReportTypeHasBeenSetByUser starts false next to it.
        /// </summary>
        public ReportType ReportType = ReportType.HTML;
        public string ServerUri;
        public string AccessToken;
        public IReadOnlyDictionary<string, string> ReportAdditionalData;
        public SystemPath FileExclusionsPath;
    }
}
