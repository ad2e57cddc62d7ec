/*
 * Declares two contracts: one lists or fetches stored auth provider settings, and the other hands
 * out per-protocol settings and a SAML2 configuration object, with a hook that is told when a
 * provider changes.
 */
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using ITfoxtec.Identity.Saml2;

namespace AI.Enterprise.Configuration.Interfaces;

public interface IAuthProviderConfiguration
{
    /// <summary>
    /// The decrypt flag defaults to false, so callers must opt in to decryption explicitly.
    /// </summary>
    Task<IReadOnlyCollection<AuthProviderConfigurationSettings>> GetAuthProvidersAsync(bool decrypt = false,
        CancellationToken cancellationToken = default);

    Task<AuthProviderConfigurationSettings> GetAuthProviderAsync(Guid providerId, bool decrypt = false,
        CancellationToken cancellationToken = default);
}

public interface IExternalProviderOptionsService
{
    Saml2Configuration GetSaml2Configuration();
    OpenIdConfigurationSettings GetOpenIdSettings();
    Saml2ConfigurationSettings GetSaml2Settings();
    LdapConfigurationSettings GetLdapSettings();
    Task OnProviderChangedAsync(Guid providerId, CancellationToken cancellationToken);
}
