/*
 * A ticket link that adds the tracker's project id.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class JiraTicketLinkModel : BaseTicketLinkModel
    {
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
    }
}
