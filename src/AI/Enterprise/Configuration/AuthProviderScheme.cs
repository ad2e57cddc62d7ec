/*
 * Lists the three protocols an auth provider can use: OpenID Connect, SAML 2.0 and LDAP.
 */
namespace AI.Enterprise.Configuration
{
    public enum AuthProviderScheme
    {
        OpenIdConnect,
        Saml2,
        Ldap
    }
}
