/*
 * Credentials shape that carries only a password, as an ICredentials implementation.
 */
namespace AI.CredentialsContracts
{
    public class CertificateCredentials : ICredentials
    {
        public string Password { get; set; }
    }
}
