/*
 * Input for creating an access token: name, expiry and scope flags; ToEntity adds the key and
 * creator.
 */
using System;
using AI.Enterprise.Security.Entities;
using AI.Domain.AccessToken.Enums;

namespace AI.Enterprise.Security.Model
{
    public class AccessTokenCreateModel
	{
        public string Name { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public AccessTokenScopeType Scopes { get; set; }
	}
}
