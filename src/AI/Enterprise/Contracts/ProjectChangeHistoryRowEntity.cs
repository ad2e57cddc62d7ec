/*
 * Change-history row that also records a nullable project id for the change.
 */
using System;

namespace AI.Enterprise.Contracts
{
    public class ProjectChangeHistoryRowEntity : BaseChangeHistoryRowEntity
    {
        #region Properties
        public Guid? ProjectId { get; set; }
        #endregion Properties
    }
}
