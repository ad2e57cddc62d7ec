/*
 * Request data naming an optional provider and session by Guid, together with the auth scope.
 */
using AI.Enterprise.Contracts;
using System;
using AI.Domain.Auth;

namespace AI.Enterprise.Security.Model
{
    public class ExternalSessionRequestModel
    {
        public Guid? ProviderId { get; set; }
        public Guid? SessionId { get; set; }
        public AuthScopeType ScopeType { get; set; }
    }
}
