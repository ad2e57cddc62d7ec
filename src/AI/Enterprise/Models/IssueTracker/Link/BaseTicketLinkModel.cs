using System;
using AI.Domain.IssueTracker;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker.Link
{
    /// <summary>
    /// A link from an issue to a ticket; TicketLinkModelConverter picks the concrete model by
    /// TrackerType.
    /// </summary>
    [JsonConverter(typeof(TicketLinkModelConverter))]
    public abstract class BaseTicketLinkModel
    {
        [JsonProperty("trackerType")]
        public TrackerType TrackerType { get; set; }

        [JsonProperty("connectionId")]
        public Guid ConnectionId { get; set; }
    }
}
