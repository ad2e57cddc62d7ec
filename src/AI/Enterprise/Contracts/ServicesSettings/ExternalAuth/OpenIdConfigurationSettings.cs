/*
 * OpenID Connect provider settings: the base provider settings plus the client secret.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class OpenIdConfigurationSettings : AuthProviderBaseConfigurationSettings
    {
        public string ClientSecret { get; set; }
    }
}
