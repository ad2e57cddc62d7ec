namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A weakness of the code.
    /// </summary>
    public class IssueWeakness : IssueStaticBase
    {
    }
}
