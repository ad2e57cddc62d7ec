/*
 * Translates project permissions between the stored entity and the model. The entity's Permissions
 * value becomes an array through ToArray, and the model's array is folded back into one value
 * through EnumExtensions.ToFlag. Both directions return null for null input.
 */
using AI.Enterprise.Security.Entities;

using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Extensions
{
	public static class ProjectPermissionsExtensions
	{
		public static ProjectPermissionsModel ToModel(this ProjectPermissions projectPermissions)
		{
			if (projectPermissions != null)
			{
				return new ProjectPermissionsModel
				{
					Id = projectPermissions.Id,
					ProjectId = projectPermissions.ProjectId,
					RoleId = projectPermissions.RoleId,
					Permissions = projectPermissions.Permissions.ToArray(),
				};
			}

			return null;
		}

		public static ProjectPermissions ToEntity(this ProjectPermissionsModel projectPermissions)
		{
			if (projectPermissions != null)
			{
				// ToFlag combines every entry of the model's Permissions array into the entity's
				// single Permissions value, going the other way from ToModel's ToArray call.
				return new ProjectPermissions
				{
					Id = projectPermissions.Id,
					ProjectId = projectPermissions.ProjectId,
					RoleId = projectPermissions.RoleId,
					Permissions = EnumExtensions.ToFlag(projectPermissions.Permissions),
				};
			}

			return null;
		}
	}
}
