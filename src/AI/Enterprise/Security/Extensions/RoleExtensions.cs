/*
 * Maps roles between the Role entity and RoleModel. Name and the admin and global flags are copied
 * as they are, Permissions is converted between one stored value and an array, and null maps to
 * null.
 */
using System.Linq;

using AI.Enterprise.Security.Entities;

using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Extensions
{
	public static class RoleExtensions
	{
		public static RoleModel ToModel(this Role role)
		{
			if (role != null)
			{
				return new RoleModel
				{
					Id = role.Id,
					Name = role.Name,
					IsAdmin = role.IsAdmin,
					IsGlobal = role.IsGlobal,
					Permissions = role.Permissions.ToArray(),
				};
			}

			return null;
		}

		public static Role ToEntity(this RoleModel role)
		{
			if (role != null)
			{
				return new Role
				{
					Id = role.Id,
					Name = role.Name,
					IsAdmin = role.IsAdmin,
					IsGlobal = role.IsGlobal,
					Permissions = EnumExtensions.ToFlag(role.Permissions),
				};
			}

			return null;
		}
	}
}
