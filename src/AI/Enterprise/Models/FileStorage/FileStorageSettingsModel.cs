/*
 * Retention limits for scan logs and for draft or disposable projects, counted in minutes or days
 * as each name states. Serialized as camelCase JSON and as MessagePack with integer keys 1 to 4.
 */
using MessagePack;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.FileStorage
{
    [MessagePackObject(false)]
    public class FileStorageSettingsModel
    {
        [JsonProperty("maxProjectScanLogsFiles")]
        [Key(1)]
        public int MaxProjectScanLogsFiles { get; set; }

        [JsonProperty("minutesStoringDraftProject")]
        [Key(2)]
        public int MinutesStoringDraftProject { get; set; }

        [JsonProperty("minutesStoringDisposableNotScannedProject")]
        [Key(3)]
        public int MinutesStoringDisposableNotScannedProject { get; set; }

        [JsonProperty("daysStoringDisposableScannedProject")]
        [Key(4)]
        public int DaysStoringDisposableScannedProject { get; set; }
    }
}
