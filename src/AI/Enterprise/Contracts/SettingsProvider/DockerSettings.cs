/*
 * Docker host plus the public API and UI port, a ushort limited to 0–65535.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class DockerSettings
    {
        #region Properties 
        public string Host { get; set; }

        public ushort PublicApiAndUiPort { get; set; }
        #endregion  Properties 
    }
}
