/*
 * Contract for synchronizing the users of one auth provider, chosen by its Guid.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;

namespace AI.Enterprise.Auth.Interfaces;

public interface ISyncLdapUsersService
{
    Task SyncUsersAsync(Guid providerId, CancellationToken cancellationToken);
}
