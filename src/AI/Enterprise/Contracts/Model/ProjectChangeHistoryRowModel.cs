/*
 * Describes one row of a project's change history: the initiator, an optional project id, the kind
 * of object changed, when it changed, a related entity id, a comment and detail entries keyed by
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using AI.Enterprise.Contracts.Model.Initiator;

namespace AI.Enterprise.Contracts.Model
{
    public class ProjectChangeHistoryRowModel
    {
        public long Id { get; set; }

        public InitiatorModel Initiator { get; set; }

        public Guid? ProjectId { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ChangeObjectType ChangeObjectType { get; set; }

        public DateTime ChangedDateTime { get; set; }

        public string RelatedEntityId { get; set; }

        public string Comment { get; set; }

        public IDictionary<string, ChangeHistoryDetailModel> Details { get; set; }
    }
}
