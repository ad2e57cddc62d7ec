/*
 * Holds one connection URI string for scan agent connection settings.
 */
namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class ScanAgentConnectionSettingsModel
    {
        public string ConnectionUri { get; set; }
    }
}
