/*
 * SAML 2 name-ID formats a provider may be asked to return.
 */
namespace AI.Domain.ExternalAuth.Enums
{
    public enum Saml2NameIdPolicy
    {
        Unspecified,
        Persistent,
        Transient,
        EmailAddress
    }
}
