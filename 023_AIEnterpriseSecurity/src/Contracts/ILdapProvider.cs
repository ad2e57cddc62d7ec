namespace AI.Enterprise.Security.Contracts
{
    /// <summary>
    /// Contract for signing in against an LDAP directory. Every member takes the settings
    /// explicitly, so an implementation holds no connection state between calls.
    /// </summary>
    public interface ILdapProvider
    {
        bool TestConnection(AI.Domain.ExternalAuth.LdapSettings settings);

        /// <summary>
        /// Returns nothing, so a failed check can only be reported by throwing.
        /// </summary>
        void ValidateCredentials(
            AI.Domain.ExternalAuth.LdapSettings settings,
            string userName,
            string password,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.UserMapping> userMappings);

        /// <summary>
        /// Unlike ValidateCredentials, this also needs providerId and role mappings, because it
        /// yields a user together with roles.
        /// </summary>
        System.Threading.Tasks.Task<AI.Domain.User.UserWithRoles> AuthenticateAsync(
            System.Guid providerId,
            AI.Domain.ExternalAuth.LdapSettings settings,
            string login, string password,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.RoleMapping> roleMappings);

        AI.Domain.User.User ExtractUser(
            AI.Domain.ExternalAuth.LdapSettings settings,
            string userName,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.UserMapping> userMappings);

        /// <summary>
        /// existingUsers is supplied alongside the mappings, so results can be matched against
        /// users already known.
        /// </summary>
        System.Collections.Generic.IEnumerable<AI.Domain.User.UserWithRoles> ExtractUsersWithRoles(
            AI.Domain.ExternalAuth.LdapSettings settings,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.User.User> existingUsers,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.RoleMapping> roleMappings);

        /// <summary>
        /// Roles come back as numeric ids from the role mappings, not as directory group names.
        /// </summary>
        long[] ExtractRoles(
            AI.Domain.ExternalAuth.LdapSettings settings,
            string userName,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Domain.ExternalAuth.RoleMapping> roleMappings);
    }
}
