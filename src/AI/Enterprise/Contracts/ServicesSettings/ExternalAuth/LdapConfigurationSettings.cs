/*
 * LDAP provider settings: the base provider settings plus the root user's password.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class LdapConfigurationSettings : AuthProviderBaseConfigurationSettings
    {
        public string RootUserPassword { get; set; }
    }
}
