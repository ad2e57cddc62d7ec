/*
 * HTTP sign-in for the black-box scan: a login, a password and a validation address.
 */
namespace AI.Domain.SettingsFile;

public sealed class BlackBoxHttpAuthenticationSettingsFile
{
    public string Login { get; set; }
    public string Password { get; set; }
    public string ValidationAddress { get; set; }
}
