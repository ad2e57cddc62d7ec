/*
 * Adds a token, its secret and AuthData to Credentials; the caller picks the auth type passed to
 * the base, so it is not fixed to OAuth1A.
 */
namespace AI.Domain.IssueTracker.Credential.OAuth1A
{
    public class OAuth1ACredentials : Credentials
    {
        public OAuth1ACredentials(IssueTrackerAuthType type)
            : base(type)
        {
        }

        public string Token { get; set; }

        public string TokenSecret { get; set; }

        public AuthData AuthData { get; set; }
    }
}
