using NLog;
using NLog.Targets;

namespace Security.Tests.Logging;

/// <summary>
/// A private NLog factory loaded from XML, with the program's extensions added the way an NLog
/// configuration adds them.
/// </summary>
internal static class NLogConfigs
{
    public static LogFactory FromXml(string targets, string rules) =>
        new LogFactory().Setup().LoadConfigurationFromXml(
            "<nlog xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' throwConfigExceptions='true'>" +
            "<extensions><add assembly='Security' /></extensions>" +
            $"<targets>{targets}</targets><rules>{rules}</rules></nlog>").LogFactory;

    public static IList<string> Lines(LogFactory factory, string target) =>
        factory.Configuration.FindTargetByName<MemoryTarget>(target).Logs;
}
