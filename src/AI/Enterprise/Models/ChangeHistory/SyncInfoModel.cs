/*
 * When the last sync happened; null when none has been recorded.
 */
using System;

namespace AI.Enterprise.Models.ChangeHistory
{
    public class SyncInfoModel
    {
        public DateTime? LastSyncDateTime { get; set; }
    }
}
