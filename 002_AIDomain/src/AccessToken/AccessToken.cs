using System;
using AI.Domain.AccessToken.Enums;

namespace AI.Domain.AccessToken
{
    /// <summary>
    /// A stored access token; <see cref="Scopes"/> holds its scopes as one flags value.
    /// </summary>
    public class AccessToken
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Key { get; set; }
        public AccessTokenScopeType Scopes { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public bool IsExpired { get; set; }
        public bool IsRevoked { get; set; }
        public Guid UserCreatorId { get; set; }
    }
}
