/*
 * Three CVE feed URLs; SettingsScope stores an instance as the Common scope's CveFeedProxySettings
 * value.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.SettingsProvider
{
    public class BaseCveFeedSettings
    {
        #region  Properties 
        public string ModifiedUrl { get; set; }

        public string BaseUrl { get; set; }

        public string RetireJsUrl { get; set; }
        #endregion  Properties 
    }
}
