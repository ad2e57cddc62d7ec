/*
 * Options that only the agent entry point accepts; CommandParameters.LoadAgent parses them on top
 * of the shared CommonCommands set and copies them into its static fields.
 */
using CommandLine;

namespace AI.Common
{
    public class AgentCommands : CommonCommands
    {
        [Option("sync", Default = false, HelpText = "Synchronize with other instances of the scan agent application. All instances are queued.")]
        public bool SynchronizeWithOtherInstances { get; set; }

        [Option("save-reports-on-server", Default = false, HelpText = "Save reports on the server. Use with --reports.", Hidden = true)]
        public bool SaveReportsOnServer { get; set; }


        [Option("settings-export-file", Default = "", HelpText = "Export the project settings as a JSON file to a specified path.")]
        public string SettingsExportFile { get; set; }
    }
}
