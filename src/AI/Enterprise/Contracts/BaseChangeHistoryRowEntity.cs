/*
 * Base shape for change-history rows: who made a change (a user, an access token or the system),
 * when, on which object type and related entity, with a comment and a map of old and new values.
 */
using AI.Enterprise.Contracts.Entities;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts
{
    public abstract class BaseChangeHistoryRowEntity : Entity
    {
        #region Properties
        public long Id { get; set; }

        public ChangeObjectType ChangeObjectType { get; set; }

        public Guid? UserId { get; set; }

        public Guid? AccessTokenId { get; set; }

        public bool InitiatorIsSystem { get; set; }

        public DateTime ChangedDateTime { get; set; }

        public string RelatedEntityId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Each entry pairs an old and a new string value under a string key.
        /// </summary>
        public Dictionary<string, ChangeHistoryDetailEntity> Details { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Immutable pair set only through the constructor; a default instance holds null for both
    /// values.
    /// </summary>
    public struct ChangeHistoryDetailEntity
    {
        #region Properties
        public string OldValue { get; }

        public string NewValue { get; }
        #endregion Properties

        #region Constructors
        public ChangeHistoryDetailEntity(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        #endregion Constructors
    }
}
