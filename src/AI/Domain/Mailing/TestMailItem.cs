/*
 * One test mail request: its id, the settings to try, the initiator, the locale and a cancellation
 * token.
 */
namespace AI.Domain.Mailing
{
    public class TestMailItem
    {
        public Guid TestMailId { get; set; }
        public MailSettings TestMailSettings { get; set; }
        public Guid InitiatorId { get; set; }
        public string LocaleId { get; set; }

        public CancellationToken CancellationToken { get; set; }
    }
}
