/*
 * A ticket type of an issue tracker; the class carries no data.
 */
namespace AI.Enterprise.Models.IssueTracker.Ticket
{
    public class TicketTypeModel
    {
    }
}
