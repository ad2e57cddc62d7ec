/*
 * An interface for a directory identity provider. Every member takes LdapSettings, and most also
 * take user and role mapping collections. Results come back as a bool, nothing, the User model,
 * UserWithRoles, or a long array.
 */
namespace AI.Enterprise.Security.Contracts
{
    public interface ILdapProvider
    {
        /// <summary>
        /// Needs only the settings, with no user name or mappings, and reports its outcome as a
        /// bool.
        /// </summary>
        bool TestConnection(AI.Enterprise.Security.Settings.LdapSettings settings);

        /// <summary>
        /// Returns void, so callers get no result value from it.
        /// </summary>
        void ValidateCredentials(
            AI.Enterprise.Security.Settings.LdapSettings settings,
            string userName,
            string password,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.UserMapping> userMappings);

        /// <summary>
        /// This is the only asynchronous member and the only one that takes a provider Guid.
        /// </summary>
        System.Threading.Tasks.Task<UserWithRoles> AuthenticateAsync(
            System.Guid providerId,
            AI.Enterprise.Security.Settings.LdapSettings settings,
            string login, string password,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.RoleMapping> roleMappings);

        AI.Enterprise.Contracts.Model.User ExtractUser(
            AI.Enterprise.Security.Settings.LdapSettings settings,
            string userName,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.UserMapping> userMappings);

        /// <summary>
        /// Unlike the per-user members, this takes the collection of existing users instead of a
        /// single user name.
        /// </summary>
        System.Collections.Generic.IEnumerable<UserWithRoles> ExtractUsersWithRoles(
            AI.Enterprise.Security.Settings.LdapSettings settings,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Contracts.Model.User> existingUsers,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.RoleMapping> roleMappings);

        /// <summary>
        /// Needs both user and role mappings, but returns a long array rather than a UserWithRoles.
        /// </summary>
        long[] ExtractRoles(
            AI.Enterprise.Security.Settings.LdapSettings settings,
            string userName,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.UserMapping> userMappings,
            System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Security.Settings.RoleMapping> roleMappings);
    }
}
