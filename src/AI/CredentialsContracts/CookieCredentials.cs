/*
 * Credentials shape that carries a single cookie string, as an ICredentials implementation.
 */
namespace AI.CredentialsContracts
{
    public class CookieCredentials : ICredentials
    {
        public string Cookie { get; set; }
    }
}
