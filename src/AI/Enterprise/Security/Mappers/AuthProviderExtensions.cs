/*
 * Copies auth provider fields between the AuthProvider model and AuthProviderEntity. Each method
 * takes an optional existing target, so a caller can update an instance it already holds instead
 * of getting a new object. When no target is given, a fresh one is created. A null source returns
 * null and leaves any target untouched.
 */
using System;

using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;

namespace AI.Enterprise.Security.Mappers
{
	public static class AuthProviderExtensions
	{
		public static AuthProvider MapFromEntity(this AuthProviderEntity entity, AuthProvider provider = null)
		{
			if (entity == null)
			{
				return null;
			}

			if (provider == null)
			{
				provider = new AuthProvider();
			}

			provider.Id = entity.Id;
			provider.SettingsId = entity.SettingsId;
			provider.Name = entity.Name;
			provider.Scheme = entity.Scheme;
			provider.Enabled = entity.Enabled;

			return provider;
		}

		/// <summary>
		/// UserExtensions.MapToEntity calls this with the user entity's current AuthProvider as the
		/// target.
		/// </summary>
		public static AuthProviderEntity MapToEntity(this AuthProvider provider, AuthProviderEntity entity = null)
		{
			if (provider == null)
			{
				return null;
			}

			if (entity == null)
			{
				entity = new AuthProviderEntity();
			}

			entity.Id = provider.Id;
			entity.SettingsId = provider.SettingsId;
			entity.Name = provider.Name;
			entity.Scheme = provider.Scheme;
			entity.Enabled = provider.Enabled;

			return entity;
		}

		/// <summary>
		/// Unlike the other MapToEntity, this overload leaves entity.Id unchanged and writes the
		/// providerId argument into SettingsId instead of taking it from the model.
		/// </summary>
		public static AuthProviderEntity MapToEntity(this AuthProviderBaseModel provider, Guid providerId, AuthProviderEntity entity = null)
		{
			if (provider == null)
			{
				return null;
			}

			if (entity == null)
			{
				entity = new AuthProviderEntity();
			}

			entity.SettingsId = providerId;
			entity.Name = provider.Name;
			entity.Scheme = provider.Scheme;
			entity.Enabled = provider.Enabled;

			return entity;
		}
	}
}
