/*
 * A ticket link that adds the tracker's project id as a string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class YoutrackTicketLinkModel : BaseTicketLinkModel
    {
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
    }
}
