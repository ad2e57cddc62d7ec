/*
 * Formats scan progress as status text and holds the name of a global scheduler mutex.
 */
namespace AI.Common.BaseScanAgent
{
    public static class ScanConsoleHelper
    {
        public const string SchedulerMutexName = @"Global\aic_scheduler_instance";
        public static string GetProgressStatus(int progress)
        {
            if (progress == 0)
            {
                return "started!";
            }

            if (progress == 100)
            {
                return "finished!";
            }

            // Any other value, even outside 0 to 100, prints as a percentage: 42 gives "42%".
            return $"{progress}%";
        }
    }
}
