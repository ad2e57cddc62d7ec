/*
 * Adds a nullable, overridable project id to the base change history row, under the MessagePack
 * key projectId.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Contracts
{
    [MessagePackObject]
    public class ProjectChangeHistoryRow : BaseChangeHistoryRow
    {
        [Key("projectId")]
        public virtual Guid? ProjectId { get; set; }
    }
}
