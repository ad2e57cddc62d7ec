/*
 * Maps access tokens between entity and API shapes, returning null for null input in both
 * directions.
 */
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;

namespace AI.Enterprise.Security.Extensions
{
    public static class AccessTokenExtensions
    {
        /// <summary>
        /// Key, UserCreator, UserCreatorId and the revoked and expired flags are not copied;
        /// Creator on the model is left null.
        /// </summary>
        public static AccessTokenModel ToModel(this AccessToken accessToken)
        {
            return accessToken == null ? (AccessTokenModel) null : new AccessTokenModel
            {
	            CreatedDateTime = accessToken.CreatedDateTime,
	            ExpiresDateTime = accessToken.ExpiresDateTime,
	            Id = accessToken.Id,
	            Name = accessToken.Name,
	            Scopes = accessToken.Scopes
            };
        }

        /// <summary>
        /// Id, CreatedDateTime and UserCreatorId are left at their defaults (empty Guid,
        /// DateTime.MinValue); key and userCreator come from the caller, not from the create model.
        /// </summary>
        public static AccessToken ToEntity(this AccessTokenCreateModel accessToken, string key, string userCreator)
        {
            return accessToken == null ? (AccessToken) null : new AccessToken
            {
                ExpiresDateTime = accessToken.ExpiresDateTime,
                Name = accessToken.Name,
                Scopes = accessToken.Scopes,
                UserCreator = userCreator,
                Key = key
            };
        }
    }
}
