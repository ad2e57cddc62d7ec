/*
 * The Syslog formats: the same three as ElasticSearchLogFormat, plus Cef as 3.
 */
namespace AI.Domain.Logging
{
    public enum SyslogFormat
    {
        Normal,
        Plain,
        Json,
        Cef
    }
}
