/*
 * OAuth1A credential shape holding a token and its secret, a private and public key pair and a
 * consumer key, as an ICredentials implementation.
 */
namespace AI.CredentialsContracts
{
    public class OAuth1ACredentials : ICredentials
    {
        public string Token { get; set; }

        public string TokenSecret { get; set; }

        public string PrivateKey { get; set; }

        public string PublicKey { get; set; }

        public string ConsumerKey { get; set; }
    }
}
