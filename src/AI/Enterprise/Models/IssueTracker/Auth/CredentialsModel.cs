using AI.Domain.IssueTracker;

namespace AI.Enterprise.Models.IssueTracker.Auth
{
    /// <summary>
    /// An issue tracker sign-in as the API carries it: the part of <see cref="Type"/> is filled.
    /// </summary>
    public class CredentialsModel
    {
        public IssueTrackerAuthType Type { get; set; }

        public BasicCredentialsModel Basic { get; set; }

        public OAuthCredentialsModel OAuth { get; set; }
    }
}
