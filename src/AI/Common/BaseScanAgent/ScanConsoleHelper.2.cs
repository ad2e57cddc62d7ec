/*
 * Holds the scheduler mutex name and formats scan progress for the console.
 */
namespace AI.Common.BaseScanAgent
{
    public static class ScanConsoleHelper
    {
        public const string SchedulerMutexName = @"Global\aic_scheduler_mutex_instance";

        /// <summary>
        /// 0 gives started!, 100 gives finished!, and any other value such as 42 gives 42%, with no
        /// range check.
        /// </summary>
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

            return progress + "%";
        }
    }
}
