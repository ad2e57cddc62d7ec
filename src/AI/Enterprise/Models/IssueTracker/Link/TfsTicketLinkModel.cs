/*
 * A ticket link that names both a collection and a project, each as a string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class TfsTicketLinkModel : BaseTicketLinkModel
    {
        [JsonProperty("collectionId")]
        public string CollectionId { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
    }
}
