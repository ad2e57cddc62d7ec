/*
 * Declares the shared command-line options. The CommandLineParser library maps each long name,
 * such as --project-name, or a single letter (-v, -u, -t) onto a string or bool property. A string
 * property stays null when its option is absent, and a bool stays false unless a default is set.
 * Options marked Hidden still work but are left out of the generated help text.
 */
using CommandLine;

namespace AI.ScanAgent.Common.CommandLineHandling;

public class CommonCommands
{
    [Option("project-name", HelpText = "Name of the project you want to scan (case-insensitive).")]
    public string ProjectName { get; set; }

    [Option("full-scan", HelpText = "Start a full project scan.")]
    public bool FullScan { get; set; }

    /// <summary>
    /// The property is named PoliticsPath while the option is --policies-path, so search for either
    /// name.
    /// </summary>
    [Option("policies-path", HelpText = "Path to the file with the security policies.")]
    public string PoliticsPath { get; set; }

    [Option("project-settings-file", HelpText = "Path to the file with the project settings")]
    public string ProjectSettingsPath { get; set; }

    [Option("reports-folder",
    HelpText = "Path to the folder where reports will be stored.")]
    public string ReportsFolder { get; set; }

    /// <summary>
    /// The value is stored as one unsplit string, comma separators included.
    /// </summary>
    [Option("reports", HelpText = "Formats for reports generated after scanning. Comma-separated. Options: waf, xml, json, html, and custom.")]
    public string Reports { get; set; }

    [Option("scan-target", HelpText = "Path to the folder or file with the application you want to scan.")]
    public string ScanTarget { get; set; }

    [Option("restore-sources", HelpText = "Load the application from the server for scanning. Use --scan-target to specify the path to the folder where to save the application. All the existing folder contents will be overwritten.", Hidden = true)]
    public bool NeedRestoreSources { get; set; }

    /// <summary>
    /// Kept as plain text rather than a ReportType, so the names listed in the help text are not
    /// checked while parsing.
    /// </summary>
    [Option("report-type", HelpText = "Report type. Options: PlainReport, AutoCheck, Nist, Oud4, Owasp, Owaspm, Pcidss, and Sans.")]
    public string ReportTypeStr { get; set; }

    [Option('v', "version", HelpText = "Build version.")]
    public bool Version { get; set; }

    [Option("scan-off", HelpText = "Do not scan.")]
    public bool ScanOff { get; set; }

    [Option("list-results", HelpText = "Get list of guids of scan results", Hidden = true)]
    public bool ListScanResults { get; set; }

    [Option("nolocalize", HelpText = "Not to use localization", Hidden = true)]
    public bool NoLocalize { get; set; }

    [Option("noclearcache", HelpText = "Clear cache", Hidden = true)]
    public bool NoClearCache { get; set; }


    [Option("debug", HelpText = "Work in debug regime", Hidden = true)]
    public bool IsDebug { get; set; }

    /// <summary>
    /// Defaults to true when the flag is not given on the command line.
    /// </summary>
    [Option("incremental", Default = true, HelpText = "Start incremental scan if possible", Hidden = true)]
    public bool Incremental { get; set; }

    /// <summary>
    /// Both compare ids are raw strings, and no Guid format is enforced here.
    /// </summary>
    [Option("s1", HelpText = "Other scan result id for compare", Hidden = true)]
    public string ShortScanResultId { get; set; }

    [Option("s2", HelpText = "Other scan result id for compare", Hidden = true)]
    public string OtherScanResultId { get; set; }

    [Option("service", HelpText = "Run by service", Hidden = true)]
    public bool RunByService { get; set; }

    [Option("ddpython", HelpText = "Download dependencies on Python", Hidden = true)]
    public bool DownloadDependenciesPython { get; set; }

    /// <summary>
    /// Held as a string like ScanResultId, so an invalid id is not rejected while parsing.
    /// </summary>
    [Option("project-id", HelpText = "ID of the scanned project.")]
    public string ProjectId { get; set; }

    [Option("scan-result-id", HelpText = "ID of the scan result.")]
    public string ScanResultId { get; set; }

    #region SERVER SETTINGS

    /// <summary>
    /// Server connection settings use only the short options -u and -t, with no long names.
    /// </summary>
    [Option('u', HelpText = "Server URI")]
    public string ServerUri { get; set; }

    [Option('t', HelpText = "Access token")]
    public string AccessToken { get; set; }

    #endregion SERVER SETTINGS
}
