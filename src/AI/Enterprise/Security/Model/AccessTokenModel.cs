/*
 * Outgoing view of an access token without its Key; ToModel fills every property here except
 * Creator, which it leaves null.
 */
using System;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using AI.Domain.AccessToken.Enums;

namespace AI.Enterprise.Security.Model
{
    public class AccessTokenModel
	{
		public Guid Id { get; set; }
        public string Name { get; set; }
        public AccessTokenScopeType Scopes { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public User Creator { get; set; }
	}
}
