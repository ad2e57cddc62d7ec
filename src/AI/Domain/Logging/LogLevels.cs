/*
 * Pairs a minimum and a maximum NLog level to bound a range of levels.
 */
namespace AI.Domain.Logging;

internal class LogLevels
{
    public NLog.LogLevel MinLevel { get; set; }

    public NLog.LogLevel MaxLevel { get; set; }
}
