/*
 * Carries what a new access token needs: a name, an expiry time and an array of scopes.
 */
using System;
using AI.Domain.AccessToken.Enums;

namespace AI.Enterprise.Models.AccessToken
{
    public class AccessTokenCreateModel
    {
        public string Name { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public AccessTokenScopeType[] Scopes { get; set; }
    }
}
