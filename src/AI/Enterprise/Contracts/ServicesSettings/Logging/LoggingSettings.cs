/*
 * Groups logging options; NLog is set in the constructor, while LogLevel stays null until
 * assigned.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    public class LoggingSettings
    {
        public LoggingSettings()
        {
            NLog = new NLogSettings();
        }

        public bool IncludeScopes { get; set; }
        public LogLevelSettings LogLevel { get; set; }
        /// <summary>
        /// Getter-only: callers can change this instance but never replace it.
        /// </summary>
        public NLogSettings NLog { get; }
    }
}
