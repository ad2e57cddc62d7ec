/*
 * Converts role mappings between RoleMapping settings and RoleMappingsEntity. The entity stores
 * the Values array as one string joined with the separator. The Role property of RoleMapping is
 * not carried into the entity, so it does not survive a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
	public static class RoleMappingsExtensions
	{
		/// <summary>
		/// The same separator is used to join and to split, so a single value containing ", " comes
		/// back as two values after a round trip: "a, b" becomes ["a", "b"].
		/// </summary>
		private const String _separator = ", ";

		public static RoleMapping MapFromEntity(this RoleMappingsEntity entity, RoleMapping mapping = null)
		{
			if (entity is null)
			{
				return null;
			}

			mapping = mapping ?? new RoleMapping();

			mapping.Field = entity.Field;
			// Empty pieces are dropped, so a stored empty string yields an empty array, while a
			// null column stays null.
			mapping.Values = entity.Values?.Split(_separator, StringSplitOptions.RemoveEmptyEntries);
			mapping.GlobalRoleId = entity.GlobalRoleId;

			return mapping;
		}

		public static RoleMappingsEntity MapToEntity(this RoleMapping mapping, RoleMappingsEntity entity = null, long? providerId = null)
		{
			if (mapping is null)
			{
				return null;
			}

			entity = entity ?? new RoleMappingsEntity();

			entity.Field = mapping.Field;
			// A null Values array is stored as an empty string, not null.
			entity.Values = String.Join(_separator, mapping.Values ?? new string[] { });
			entity.GlobalRoleId = mapping.GlobalRoleId;
			// Without a providerId, AuthProviderId is set to its default, which overwrites any
			// value already on a reused entity.
			entity.AuthProviderId = providerId ?? default;

			return entity;
		}

		public static string[] GetMappingFields(this IEnumerable<RoleMapping> roleMappings)
		{
			if (roleMappings is null)
			{
				return null;
			}

			// Returns the Field of each mapping that has a non-blank Field and a non-null Values
			// array. An empty Values array still counts.
			return roleMappings.Where(x => !string.IsNullOrWhiteSpace(x.Field)).Where(x => x.Values != null).Select(x => x.Field).ToArray();
		}
	}
}
