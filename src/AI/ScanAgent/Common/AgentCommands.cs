/*
 * Holds the command-line options used only by the scan agent command, on top of the shared options
 * inherited from CommonCommands. CommandParameters.AgentParse copies these three into its static
 * fields before it copies the shared ones.
 */
using CommandLine;

namespace AI.ScanAgent.Common
{
    public class AgentCommands : CommonCommands
    {
        [Option("sync", HelpText = "Synchronize with other instances of the scan agent application. All instances are queued.")]
        public bool SynchronizeWithOtherInstances { get; set; }
    
        [Option("save-reports-on-server", HelpText = "Save reports on the server. Use with --reports.", Hidden = true)]
        public bool SaveReportsOnServer { get; set; }

        [Option("settings-export-file", HelpText = "Export the project settings as a JSON file to a specified path.")]
        public string SettingsExportFile { get; set; }
    }
}
