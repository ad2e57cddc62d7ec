namespace AI.Domain.IssueTracker.Credential
{
    public class Credentials
    {
    }
}
