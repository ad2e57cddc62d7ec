/*
 * Options for the AISA entry point, read by CommandParameters.LoadAisa, whose parse copies
 * CreateProjectIfNotExist, Status, NoWait, PolicySettingsPath and LogLevel into static fields
 * before applying the shared CommonCommands options.
 */
using CommandLine;
using Messages.DataContracts;

namespace AI.Common
{
    public class AisaCommands : CommonCommands
    {
        [Option("create-project", Default = false,
            HelpText = "Create a new project if it doesn't exist yet. Use with --project-name and --scan-target.")]
        public bool CreateProjectIfNotExist { get; set; }

        [Option("status", Default = false,
            HelpText = "Check the status of your project scan. Use with --project-id, --scan-result-id, and --no-wait. With --no-wait, you receive only one message with the current scan status.")]
        public bool Status { get; set; }

        /// <summary>
        /// Kept as free text; the parser does not check it against the listed levels.
        /// </summary>
        [Option("log-level", Default = "", HelpText = "Set the minimum logging level. Options: none, trace, debug, info, warning, error, and critical.")]
        public string LogLevel { get; set; }

        [Option("policy-settings-file", Default = "", HelpText = "Update the scan policy. Use with --project-name and --scan-off")]
        public string PolicySettingsPath { get; set; }

        [Option("no-wait", Default = false, 
            HelpText = "Do not receive scan messages.")]
        public bool NoWait { get; set; }

        /// <summary>
        /// The parser accepts this short option, -t and --set-settings, but AisaParse copies none
        /// of the three into CommandParameters.
        /// </summary>
        [Option('u', Default = "", HelpText = "Server URI")]
        public string ServerUri { get; set; }

        [Option('t', Default = "", HelpText = "Access token")]
        public string AccessToken { get; set; }

        [Option("set-settings", Default = false,
            HelpText = "Configure the settings")]
        public bool SetSettings { get; set; }
    }
}
