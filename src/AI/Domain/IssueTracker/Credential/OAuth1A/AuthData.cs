namespace AI.Domain.IssueTracker.Credential.OAuth1A
{
    /// <summary>
    /// The consumer of an OAuth 1.0a application link: its key and RSA key pair.
    /// </summary>
    public class AuthData
    {
        public string PrivateKey { get; set; }

        public string PublicKey { get; set; }

        public string ConsumerKey { get; set; }
    }
}
