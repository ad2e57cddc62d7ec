/*
 * Immutable username and password pair, set once through the constructor and visible only inside
 * this assembly.
 */
namespace AI.Enterprise.Configuration
{
    internal class CredentialSettings
    {
        public readonly string Password;
        public readonly string Username;

        public CredentialSettings(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }
}
