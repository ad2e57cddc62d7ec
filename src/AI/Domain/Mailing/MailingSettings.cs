/*
 * Pairs the mail settings with the report settings in one object.
 */
namespace AI.Domain.Mailing
{
    public class MailingSettings
    {
        public MailSettings Settings { get; set; }

        public MailReportSettings ReportSettings { get; set; }
    }
}
