/*
 * Retention limits: a maximum number of scan log files, and how long draft and disposable projects
 * are kept.
 */
namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class FileStorageSettings
    {
        public int MaxProjectScanLogsFiles { get; set; }
        public int MinutesStoringDraftProject { get; set; }
        public int MinutesStoringDisposableNotScannedProject { get; set; }
        public int DaysStoringDisposableScannedProject { get; set; }
    }
}
