/*
 * Answers whether the user behind the token provider's current subject holds given permissions. It
 * checks the user's global permission set first and then per-project sets. Each set comes from the
 * auth API through GetCachedAsync, under a key that includes the subject so users never share an
 * entry. A null response becomes an empty set. The any-role check walks the projects the user can
 * view and stops at the first one whose set satisfies it. Only the per-project entry has a reset
 * method here.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Impl;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Caching;
using AI.Enterprise.Security.ClientContracts;
using AI.Enterprise.Security.Entities;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission
{
	public sealed class PermissionCheckerClientByCurrentUser : BasePermissionClient, IPermissionCheckerClientByCurrentUser
    {
		public PermissionCheckerClientByCurrentUser(IPermissionsCacheManager permissionsCacheManager,
			ITokenProvider tokenProvider,
			ILogger logger,
			string apiUrl)
			: base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl),
				permissionsCacheManager, logger, new HttpClientSettings(true), true)
        {
		}

        /// <summary>
        /// Returns true only if every requested permission is in the global set. An empty request
        /// yields true, because All over no items is true. For example, a request of {A, B} against
        /// a global set of {A} gives false.
        /// </summary>
        public async Task<bool> CheckUserHasPermissionsAsync(IEnumerable<PermissionType> permissions, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			var subject = GetSubject();
			var cacheKey = $"userpermissions#{ subject }";
            var permissionsInSystem = await GetCachedAsync(cacheKey, async () =>
            {
                var allUserPermissions = await GetDataAsync<IReadOnlyCollection<PermissionType>>($"api/auth/users/{subject}/permissions",
							cancellationToken: cancellationToken, options: options).ConfigureAwait(false);
				// Normalising a null response to an empty set means the later All check simply
				// fails for a non-empty request instead of throwing.
				return allUserPermissions?.ToImmutableHashSet() ?? ImmutableHashSet<PermissionType>.Empty;
			}).ConfigureAwait(false);

			// The method group passes each requested permission to the hash set's Contains, so
			// each lookup is a hash probe rather than a scan.
			return permissions.All(permissionsInSystem.Contains);
		}

		public async Task<bool> CheckUserHasPermissionInAnyRoleAsync(PermissionType permission, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The permission is wrapped once, so the same array serves the global check and every
			// project check.
			var array = new[] { permission };

			if (await CheckUserHasPermissionsAsync(array, cancellationToken, options).ConfigureAwait(false))
			{
				return true;
			}

			// Only projects the user can view are tried, so a project the user can't view is never
			// consulted even if it would grant the permission.
			var projectsWithViewPermission = await GetProjectsWithViewPermissionAsync(cancellationToken, options).ConfigureAwait(false);
			foreach (var projectId in projectsWithViewPermission)
			{
				// Each call repeats the global check before reading the project set, because
				// CheckUserHasProjectPermissionsAsync starts with that check.
				if (await CheckUserHasProjectPermissionsAsync(projectId, array, cancellationToken, options).ConfigureAwait(false))
				{
					return true;
				}
			}

			return false;
		}

        public async Task<bool> CheckUserHasProjectPermissionsAsync(Guid projectId, IEnumerable<PermissionType> permissions,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None )
        {
            // A global grant short-circuits, so the project set is fetched only when the global
            // set lacks something.
            var hasPermission = await CheckUserHasPermissionsAsync( permissions, cancellationToken ).ConfigureAwait(false);

            if ( hasPermission )
            {
                return true;
            }

            var subject = GetSubject();
			var cacheKey = GetUserProjectPermissionsCacheKey(projectId, subject);
			var permissionsInProject = await GetCachedAsync(cacheKey, async () =>
			{
				var allUserPermissionsInProject = await GetDataAsync<IReadOnlyCollection<PermissionType>>($"api/auth/users/{subject}/permissions/{projectId}",
							cancellationToken: cancellationToken, options: options).ConfigureAwait(false);

				return allUserPermissionsInProject?.ToImmutableHashSet() ?? ImmutableHashSet<PermissionType>.Empty;
			}).ConfigureAwait(false);

			// All requested permissions must appear in this one project set, and global grants are
			// not merged in. So a request of {A, B} with global {A} and project {B} returns false.
			return permissions.All(permissionsInProject.Contains);
		}

        /// <summary>
        /// Clears only the current user's entry for this project; the global permissions entry and
        /// the project-list entry keep what they hold.
        /// </summary>
        public Task ResetUserPermissionCacheAsync( Guid projectId )
        {
            var subject = GetSubject();
			var cacheKey = GetUserProjectPermissionsCacheKey(projectId, subject);
			return ResetCacheAsync(cacheKey);
        }

		public Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			const string permissionCachePrefix = "userprojects";
			var subject = GetSubject();
			var cacheKey = $"{ permissionCachePrefix }#{ subject }";
			return GetCachedAsync(cacheKey, () =>
			{
				// With a single value, string.Join inserts no separator, so the parameter carries
				// only the View permission's text.
				var queryPath = new Dictionary<string, string> { ["permissions"] = string.Join("&permissions=", PermissionType.View) };
				return GetDataAsync<IReadOnlyCollection<Guid>>($"api/auth/users/{subject}/projects", queryPath,
							cancellationToken: cancellationToken, options: options);
			});
		}
        /// <summary>
        /// The key holds both subject and project, so each user and project pair gets its own
        /// cached set. ResetUserPermissionCacheAsync rebuilds the same key, so the two must stay in
        /// step.
        /// </summary>
        private static string GetUserProjectPermissionsCacheKey( Guid projectId, Guid subject ) => 
            $"userprojectpermissions#{subject}#{projectId}";

        /// <summary>
        /// The constructor hands an AuthorizationProviderByJwtToken to the base. This cast depends
        /// on AuthProvider returning that same object.
        /// </summary>
        private Guid GetSubject()
		{
			var provider = (AuthorizationProviderByJwtToken)AuthProvider;
			return provider.TokenProvider.CurrentSubject;
		}
	}
}
