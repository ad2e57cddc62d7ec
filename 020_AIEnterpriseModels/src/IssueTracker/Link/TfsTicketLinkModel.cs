namespace AI.Enterprise.Models.IssueTracker.Link
{
    public class TfsTicketLinkModel : BaseTicketLinkModel
    {
    }
}
