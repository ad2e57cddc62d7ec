/*
 * User name and password for basic sign-in to an issue tracker.
 */
namespace AI.Enterprise.Models.IssueTracker.Auth
{
    public class BasicCredentialsModel
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
