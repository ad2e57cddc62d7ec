/*
 * Holds retention limits: a log file count, two durations in minutes and one in days.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class FileStorageSettings
{
    public int MaxProjectScanLogsFiles { get; set; }

    public int MinutesStoringDraftProject { get; set; }

    public int MinutesStoringDisposableNotScannedProject { get; set; }

    public int DaysStoringDisposableScannedProject { get; set; }
}
