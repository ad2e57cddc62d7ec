/*
 * Stored entity granting one role a PermissionType value within one project; equality and hashing
 * look at project, role and permissions only, so two rows with different Id values count as equal
 * and collapse in hash sets.
 */
using System;
using AI.Enterprise.Contracts.Entities;
using Utilities.Common;
using HashCode = AI.Common.HashCode;
using AI.Domain.Permission;

namespace AI.Enterprise.Security.Entities
{
	public class ProjectPermissions : Entity, IEquatable<ProjectPermissions>
	{
        public long Id { get; set; }
        public Guid ProjectId { get; set; }
        public long RoleId { get; set; }
        public PermissionType Permissions { get; set; }

		/// <summary>
		/// Id is left out, as in Equals.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = new HashCode (-259985287);
			hashCode = hashCode.Add (ProjectId.GetHashCode());
			hashCode = hashCode.Add (RoleId);
			// Permissions is hashed through its int value, matching the == comparison in Equals.
			return (int) hashCode.Add ((int)Permissions);
		}

		public override bool Equals (object obj)
		{
			// Any object that is not a ProjectPermissions, null included, is unequal.
			if (!(obj is ProjectPermissions other))
				return false;
			return Equals (other);
		}

		public bool Equals (ProjectPermissions other)
		{
			return other != null &&
				   ProjectId == other.ProjectId &&
				   RoleId == other.RoleId &&
				   Permissions == other.Permissions;
		}
	}
}
