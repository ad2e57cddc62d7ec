/*
 * Immutable username and password pair; both readonly fields are set only by the constructor.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class CredentialSettings
{
    public readonly string Password;
    public readonly string Username;

    public CredentialSettings(string username, string password)
    {
        Username = username;
        Password = password;
    }
}
