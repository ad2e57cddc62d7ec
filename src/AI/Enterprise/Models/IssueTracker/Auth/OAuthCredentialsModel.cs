/*
 * An OAuth token and its secret, with the OAuth 1 keys in AuthData.
 */
namespace AI.Enterprise.Models.IssueTracker.Auth
{
    public class OAuthCredentialsModel
    {
        public string Token { get; set; }

        public string TokenSecret { get; set; }

        public Oauth1DataModel AuthData { get; set; }
    }
}
