namespace Messages.AI2
{
    /// <summary>
    /// Who gets the reports by mail after a scan: the recipients joined by commas.
    /// </summary>
    public class ReportMailSenderParameters
    {
        public string EmailRecipients { get; set; }
    }
}
