/*
 * Maps access-token scopes to the permissions they grant: a fixed table lists permissions per
 * single scope, and GetPermissions splits a combined scope value into its defined members and
 * merges their lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Security.Entities;
using AI.Domain.AccessToken.Enums;
using AI.Domain.Permission;

namespace AI.Enterprise.Security.Helpers
{
	public static class AccessTokenPermissionsContainer
	{
		private static readonly Dictionary<AccessTokenScopeType, PermissionType[]> Permissions = new Dictionary<AccessTokenScopeType, PermissionType[]>
		{
			{
				AccessTokenScopeType.LightClientAndPlugins,
				new[]
				{
					PermissionType.ViewProject,
					PermissionType.UpdateProject,
					PermissionType.ManageScan,
					PermissionType.CreateProject
				}
			},
			{
				AccessTokenScopeType.ScanAgent,
				new[]
				{
					PermissionType.ViewProject,
					PermissionType.UpdateProject,
					PermissionType.ManageScan,
					PermissionType.CreateProject,
					PermissionType.WorkWithScanScheduler
				}
			},
		};

		public static PermissionType[] GetPermissions(AccessTokenScopeType scopes)
		{
			// Keeps each defined scope whose bits are all set in scopes; for LightClientAndPlugins
			// | ScanAgent both keys match, and the result has five permissions, the four shared
			// ones appearing once thanks to Distinct.
			var scopesValues = ((AccessTokenScopeType[]) Enum.GetValues(typeof(AccessTokenScopeType)))
				.Where(x => scopes.HasFlag(x)).ToArray();

			// A scope without a table entry adds nothing, so a value with no matching scopes
			// yields an empty array.
			return Permissions.Where(x => scopesValues.Contains(x.Key)).SelectMany(x => x.Value).Distinct().ToArray();
		}
	}
}
