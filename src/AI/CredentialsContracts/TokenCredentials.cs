/*
 * Credential shape that carries a single token string, as an ICredentials implementation.
 */
namespace AI.CredentialsContracts
{
    public class TokenCredentials : ICredentials
    {
        public string Token { get; set; }
    }
}
