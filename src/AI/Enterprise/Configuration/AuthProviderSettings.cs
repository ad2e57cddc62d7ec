/*
 * Empty base type for OpenID Connect, SAML2 and LDAP provider settings.
 */
namespace AI.Enterprise.Configuration
{
    public class AuthProviderSettings
    {
    }
}
