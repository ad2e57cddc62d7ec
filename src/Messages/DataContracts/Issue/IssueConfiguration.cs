namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A flaw in a configuration file.
    /// </summary>
    public class IssueConfiguration : IssueStaticBase
    {
    }
}
