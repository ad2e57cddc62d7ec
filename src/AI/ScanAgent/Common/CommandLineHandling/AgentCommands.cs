/*
 * Extends the shared CommonCommands options with three more: queuing behind other running agent
 * instances, saving reports on the server, and a path for exporting project settings as JSON.
 */
using CommandLine;

namespace AI.ScanAgent.Common.CommandLineHandling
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
