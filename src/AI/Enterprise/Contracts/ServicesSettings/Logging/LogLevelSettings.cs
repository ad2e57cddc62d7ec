/*
 * Two unparsed log level strings, Default and Microsoft, null until assigned.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    public class LogLevelSettings
    {
        public string Default { get; set; }
        public string Microsoft { get; set; }
    }
}
