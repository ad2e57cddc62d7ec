namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class JiraTicketLinkModel : BaseTicketLinkModel
    {
    }
}
