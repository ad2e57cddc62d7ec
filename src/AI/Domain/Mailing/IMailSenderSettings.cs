/*
 * An interface for mail sender settings; it declares no members.
 */
namespace AI.Domain.Mailing
{
    public interface IMailSenderSettings
    {
    }
}
