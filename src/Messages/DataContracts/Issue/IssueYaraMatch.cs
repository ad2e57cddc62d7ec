namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A match of a YARA rule.
    /// </summary>
    public class IssueYaraMatch : IssueStaticBase
    {
    }
}
