/*
 * Stored access-token entity: a named Key with expiry and creation times, creator name and id, and
 * scope flags, plus IsExpired and IsRevoked kept as plain flags beside the dates.
 */
using System;
using AI.Enterprise.Contracts.Entities;
using AI.Domain.AccessToken.Enums;

namespace AI.Enterprise.Security.Entities
{
    public class AccessToken : Entity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Key { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public string UserCreator { get; set; }
        /// <summary>
        /// Scopes can combine several flags; AccessTokenPermissionsContainer.GetPermissions turns
        /// them into PermissionType values.
        /// </summary>
        public AccessTokenScopeType Scopes { get; set; }
        public bool IsExpired { get; set; }
        public bool IsRevoked { get; set; }
        public Guid UserCreatorId { get; set; }
    }
}
