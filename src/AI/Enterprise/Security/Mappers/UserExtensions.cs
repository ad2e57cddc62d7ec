/*
 * Copies user data between the User model and UserEntity, reusing an optional existing target. The
 * nested auth provider is mapped through AuthProviderExtensions, with the target's current
 * provider passed as that mapper's target.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;

namespace AI.Enterprise.Security.Mappers
{
	public static class UserExtensions
	{
		public static UserEntity MapToEntity(this User user, UserEntity entity = null)
		{
			if (user == null)
			{
				return null;
			}

			entity = entity ?? new UserEntity();

			entity.Id = user.Id;
			entity.Name = user.Name;
			entity.Email = user.Email;
			entity.Login = user.Login;
			entity.IsRoot = user.IsRoot;
			entity.IsExternal = user.IsExternal;
			entity.IsActive = user.IsActive;
			entity.NeedChangePassword = user.NeedChangePassword;
			// A null AuthProvider on the user maps to null here, which clears the entity's
			// provider reference.
			entity.AuthProvider = user.AuthProvider.MapToEntity(entity.AuthProvider);

			// LastLoginDate is copied only when it has a value, so a missing date never erases one
			// already on the entity.
			if (user.LastLoginDate.HasValue)
			{
				entity.LastLoginDate = user.LastLoginDate;
			}

			return entity;
		}

		public static User MapFromEntity(this UserEntity entity, User user = null)
		{
			if (entity is null)
			{
				return null;
			}

			// Login, Name and IsRoot reach the constructor only when a new User is created. An
			// existing user keeps its own Name and IsRoot, because neither is assigned below.
			user = user ?? new User(entity.Login, entity.Name, entity.IsRoot);

			user.Id = entity.Id;
			user.Email = entity.Email;
			user.Login = entity.Login;
			user.IsExternal = entity.IsExternal;
			user.IsActive = entity.IsActive;
			user.NeedChangePassword = entity.NeedChangePassword;
			user.AuthProvider = entity.AuthProvider.MapFromEntity(user.AuthProvider);

			if (entity.LastLoginDate.HasValue)
			{
				user.LastLoginDate = entity.LastLoginDate;
			}

			return user;
		}
	}
}
