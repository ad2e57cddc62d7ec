using System;

namespace AI.Domain.ChangeHistory
{
    /// <summary>
    /// When the change history was last synchronized.
    /// </summary>
    public class SyncInfo
    {
        public DateTime? LastSyncDateTime { get; set; }
    }
}
