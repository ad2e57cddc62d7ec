using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using Messages.DataContracts.ScanSettings.Settings;

namespace AI.Enterprise.Mappings.Projects;

public static class BlackBoxSettingsExtensions
{
    /// <summary>
    /// Gives the stored authentication the credential type of the model (none without one); the
    /// credentials themselves are kept as they are.
    /// </summary>
    public static void ChangeAuthenticationType(this BlackBoxSettings settings, BlackBoxAuthenticationFullModel authentication)
    {
        settings.Authentication ??= new BlackBoxAuthentication();
        settings.Authentication.AuthItem ??= new AuthenticationItem();
        settings.Authentication.AuthItem.Credentials ??= new AuthenticationCredentials();
        settings.Authentication.AuthItem.Credentials.Type = authentication?.Type ?? AuthType.None;
    }
}
