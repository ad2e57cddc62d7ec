/*
 * Credentials holding a user name and password; the auth type is passed on unchanged to the base.
 */
namespace AI.Domain.IssueTracker.Credential
{
    public class BasicCredentials : Credentials
    {
        public BasicCredentials(IssueTrackerAuthType type)
            : base(type)
        {
        }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
