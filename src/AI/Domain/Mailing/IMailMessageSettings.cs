/*
 * An interface for mail message settings; it declares no members.
 */
namespace AI.Domain.Mailing
{
    public interface IMailMessageSettings
    {
    }
}
