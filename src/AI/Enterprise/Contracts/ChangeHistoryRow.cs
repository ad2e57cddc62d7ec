/*
 * Declares the shared fields of a change history row and the old/new value pair stored in its
 * Details map. Every property has a string MessagePack key, so rows serialize as maps keyed by
 * those names rather than by position.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts.Entities;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;

namespace AI.Enterprise.Contracts
{
    public abstract class BaseChangeHistoryRow : Entity
    {
        [Key("id")]
        public long Id {get; set;}
        [Key("changeObjectType")]
        public ChangeObjectType ChangeObjectType { get; set; }
        [Key("userSid")]
        public string UserSid { get; set; }
        [Key("changedDateTime")]
        public DateTime ChangedDateTime { get; set; }
        [Key("relatedEntityId")]
        public string RelatedEntityId { get; set; }
        [Key("comment")]
        public string Comment { get; set; }
        [Key("details")]
        public Dictionary<string, ChangeHistoryDetail> Details { get; set; }
    }

    /// <summary>
    /// Immutable pair whose values are set only by the constructor, which both JSON and MessagePack
    /// use when reading. Either side may be null, as when a value is first set or removed.
    /// </summary>
    [MessagePackObject]
    public struct ChangeHistoryDetail
    {
        [Key("oldValue")]
        public string OldValue { get; }
        
        [Key("newValue")]
        public string NewValue { get; }

        [JsonConstructor, SerializationConstructor]
        public ChangeHistoryDetail(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
