using AI.Enterprise.Contracts;
using System;
using AI.Domain.Auth;

#pragma warning disable CS1591

namespace AI.Enterprise.Security.Model
{
    public class ExternalSignInModel
    {
        /// <summary>
        /// Identifier of the current external authentication provider.
        /// </summary>
        public Guid? ProviderId { get; set; }

        /// <summary>
        /// Url of the page to return to after authentication.
        /// </summary>
        public string ReturnUrl { get; set; }

        /// <summary>
        /// The scope is serialized as a number here, since no string converter is applied.
        /// </summary>
        public AuthScopeType ScopeType { get; set; }
    }
}
