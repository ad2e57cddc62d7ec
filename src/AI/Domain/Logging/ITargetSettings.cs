/*
 * The read-only settings of a log target: whether it is on, extra string fields, and a LogLevel.
 */
using AI.Enterprise.Contracts;

namespace AI.Domain.Logging
{
    public interface ITargetSettings
    {
        bool IsEnabled { get; }

        IDictionary<string, string> ExtraFields { get; }

        LogLevel LogLevel { get; }
    }
}
