/*
 * Per-project pinned flag belonging to either a user id or an access token id, both nullable.
 */
using AI.Enterprise.Contracts.Entities;
using System;

namespace AI.Enterprise.Contracts
{
    public class UserProjectSettingsEntity : Entity
    {
        #region Properties
        public Guid? UserId { get; set; }

        public Guid? AccessTokenId { get; set; }

        public bool IsPinned { get; set; }

        public Guid ProjectId { get; set; }
        #endregion Properties
    }
}
