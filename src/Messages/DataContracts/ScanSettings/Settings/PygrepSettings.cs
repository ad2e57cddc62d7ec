/*
 * Rules folder and parameters of pygrep; SetDefaults creates it empty.
 */
namespace Messages.DataContracts.ScanSettings.Settings
{
    public class PygrepSettings
    {
        public string RulesDirPath { get; set; }
        public string CustomParameters { get; set; }
    }
}
