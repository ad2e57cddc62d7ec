namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// The short form of an issue, for issue lists.
    /// </summary>
    public class IssueBaseInfo
    {
        public IssueVulnerability VulnerableCode { get; set; }
    }
}
