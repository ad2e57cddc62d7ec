namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// An issue found by the black-box scan of a running application.
    /// </summary>
    public class IssueBlackBox : IssueBase
    {
    }
}
