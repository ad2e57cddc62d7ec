namespace AI.Enterprise.Models.IssueTracker.Auth
{
    public class CredentialsModel
    {
    }
}
