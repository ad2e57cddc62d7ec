/*
 * Empty base type that provider-specific settings such as Saml2ConfigurationSettings derive from.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class AuthProviderBaseConfigurationSettings
    {
    }
}
