/*
 * Overlays enterprise-wide log settings onto local log options, replacing the ElasticSearch and
 * Splunk sink settings with new copies when the enterprise settings supply them.
 */
using AI.Enterprise.Contracts;
using AI.Logging.Contracts;

using Messages.Infrascture;

namespace AI.Enterprise.Contracts.Extensions
{
    public static class LogOptionsExtensions
    {
        /// <summary>
        /// A null settings object leaves the options unchanged. A null ElasticSearch or Splunk
        /// section keeps that sink's existing settings, so each section is applied on its own. For
        /// each sink, only IsEnabled, IsStructured, Host and Port are copied.
        /// </summary>
        public static void UpdateByEnterpriseSettings(
            this LogOptions logOptions,
            LogSettings enterpriseLogSettings)
        {
            if (enterpriseLogSettings is null)
            {
                return;
            }

            if (enterpriseLogSettings.ElasticSearch is not null)
            {
                logOptions.ElasticSearchSettings = new ElasticSearchSettings
                {
                    IsEnabled = enterpriseLogSettings.ElasticSearch.IsEnabled,
                    IsStructured = enterpriseLogSettings.ElasticSearch.IsStructured,
                    Host = enterpriseLogSettings.ElasticSearch.Host,
                    Port = enterpriseLogSettings.ElasticSearch.Port
                };
            }

            if (enterpriseLogSettings.Splunk is not null)
            {
                logOptions.SplunkSettings = new SplunkSettings
                {
                    IsEnabled = enterpriseLogSettings.Splunk.IsEnabled,
                    IsStructured = enterpriseLogSettings.Splunk.IsStructured,
                    Host = enterpriseLogSettings.Splunk.Host,
                    Port = enterpriseLogSettings.Splunk.Port
                };
            }
        }
    }
}
