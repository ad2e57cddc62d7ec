namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class YoutrackTicketLinkModel : BaseTicketLinkModel
    {
    }
}
