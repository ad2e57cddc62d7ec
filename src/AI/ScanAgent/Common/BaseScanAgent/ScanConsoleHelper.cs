/*
 * Holds a machine-wide mutex name and turns a percentage into console text: 0 gives "started!",
 * 100 gives "finished!" and 42 gives "42%".
 */
namespace AI.ScanAgent.Common.BaseScanAgent;

public static class ScanConsoleHelper
{
    public const string SchedulerMutexName = "Global\\aic_scheduler_instance";
    public static string GetProgressStatus(int progress)
    {
        return progress switch
        {
            0 => "started!",
            100 => "finished!",
            _ => progress + "%"
        };
    }
}
