/*
 * Holds a user name and password pair as one ICredentials shape.
 */
namespace AI.CredentialsContracts
{
    public class BasicCredentials : ICredentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
