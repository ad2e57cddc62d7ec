/*
 * SSH credential shape holding a private key and a public key as strings.
 */
namespace AI.CredentialsContracts
{
    public class SshCredentials : ICredentials
    {
        public string PrivateSshKey { get; set; }

        public string PublicSshKey { get; set; }
    }
}
