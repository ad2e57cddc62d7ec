/*
 * License server host and key number, stored by SettingsScope as the Common LicenseSettings entry.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class LicenseSettings
    {
        #region Properties 
        public string ServerHost { get; set; }

        public string KeyNumber { get; set; }
        #endregion  Properties 
    }
}
