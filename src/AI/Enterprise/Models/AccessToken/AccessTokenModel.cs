using System;
using AI.Domain.AccessToken.Enums;
using AI.Enterprise.Models.User;

namespace AI.Enterprise.Models.AccessToken
{
    /// <summary>
    /// An access token as the API shows it: no key, the scopes as a list, and its creator.
    /// </summary>
    public class AccessTokenModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public AccessTokenScopeType[] Scopes { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public bool IsExpired { get; set; }
        public bool IsRevoked { get; set; }
        public UserModel Creator { get; set; }
    }
}
