/*
 * Builds an audit subject for an external sign-in provider. The provider id becomes the object,
 * and the destination host comes from the address configured for the provider's scheme. The
 * subject is marked enriched, so the reporter will not ask a provider to enrich it again.
 */
using AI.Domain.ExternalAuth;
using AI.Enterprise.Configuration;
using AI.Enterprise.Audit.Subjects;

namespace AI.Enterprise.Audit;

public static class AuditExtensions
{
    /// <summary>
    /// Maps AuthProvider to AuditSubject.
    /// </summary>
    /// <param name="provider">AuthProvider to be mapped.</param>
    /// <returns>AuditSubject object with mapped AuthProvider.</returns>
    public static AuditSubject MapToAuditSubject(this AuthProvider provider)
    {
        AuditSubject res = new()
        {
            Object = provider.Id,
            Destination = string.Empty,
            Enriched = true
        };

        // Only the LDAP, OpenID Connect and SAML2 schemes yield an address. Any other scheme, or
        // missing settings, leaves the destination empty.
        var address = provider.Scheme switch
        {
            AuthProviderScheme.Ldap => provider.LdapSettings?.Host,
            AuthProviderScheme.OpenIdConnect => provider.OpenIdSettings?.Authority,
            AuthProviderScheme.Saml2 => provider.Saml2Settings?.SingleSignOnDestination,
            _ => null
        };

        if (string.IsNullOrEmpty(address))
            return res;

        if (provider.Scheme is AuthProviderScheme.Ldap)
        {
            res.Destination = address;
            return res;
        }

        // For the other schemes only the host part is kept, so a URI with a path gives just its
        // host name. A string that is not an absolute URI makes the Uri constructor throw, and it
        // is then stored unchanged.
        try
        {
            res.Destination = new Uri(address).Host;
        }
        catch (Exception)
        {
            res.Destination = address;
        }

        return res;
    }
}
