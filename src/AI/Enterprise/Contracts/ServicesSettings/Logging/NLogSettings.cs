/*
 * Two NLog flags, both false unless set.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    public class NLogSettings
    {
        public bool IncludeScopes { get; set; }
        public bool RemoveLoggerFactoryFilter { get; set; }
    }
}
