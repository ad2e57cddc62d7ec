/*
 * Key material for OAuth 1: the private and public keys and the consumer key.
 */
namespace AI.Enterprise.Models.IssueTracker.Auth
{
    public class Oauth1DataModel
    {
        public string PrivateKey { get; set; }

        public string PublicKey { get; set; }

        public string ConsumerKey { get; set; }
    }
}
