/*
 * MessagePack-serialized storage limits: a maximum count of project scan log files and the minutes
 * a temporary project is kept.
 */
using MessagePack;

namespace AI.Enterprise.Contracts
{
    [MessagePackObject]
    public class FileStorageSettings
    {
        #region Properties 
        [Key(1)]
        public int MaxProjectScanLogsFiles { get; set; }

        [Key(2)]
        public int MinutesStoringTempProject { get; set; }
        #endregion Properties 
    }
}
