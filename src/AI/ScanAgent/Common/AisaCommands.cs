/*
 * Holds the command-line options for the AISA command, added to those inherited from
 * CommonCommands. On a successful parse, CommandParameters.AisaParse copies the create, status,
 * no-wait, log level and policy path values into static fields, then calls CommonParse for the
 * shared options.
 */
using CommandLine;

namespace AI.ScanAgent.Common
{
    public class AisaCommands : CommonCommands
    {
        [Option("create-project",
            HelpText = "Create a new project if it doesn't exist yet. Use with --project-name and " + "--scan-target.")]
        public bool CreateProjectIfNotExist { get; set; }

        [Option("status",
            HelpText =
                "Check the status of your project scan. Use with --project-id, --scan-result-id, and --no-wait. With --no-wait, you receive only one message with the current scan status.")]
        public bool Status { get; set; }

        /// <summary>
        /// This stays raw text, so no level name is checked while parsing and any string reaches
        /// CommandParameters.LogLevel unchanged.
        /// </summary>
        [Option("log-level",
            HelpText = "Set the minimum logging level. Options: none, trace, debug, info, warning, error, and critical.")]
        public string LogLevel { get; set; }

        [Option("policy-settings-file",
            HelpText = "Update the scan policy. Use with --project-name and --scan-off")]
        public string PolicySettingsPath { get; set; }

        [Option("no-wait", HelpText = "Do not receive scan messages.")]
        public bool NoWait { get; set; }

        [Option("set-settings", HelpText = "Configure the settings")]
        public bool SetSettings { get; set; }
    }
}
