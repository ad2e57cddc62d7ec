/*
 * Records one sign-in session: provider, scheme, scope, user, return address and tokens. JSON
 * keeps scope and scheme as enum names and leaves out the start time, the exposed flag and the
 * external token.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using AI.Domain.Auth;
using AI.Enterprise.Configuration;

#pragma warning disable CS1591
namespace AI.Enterprise.Security.Contracts
{
    public class AuthSession : IAuthSession
    {
        public AuthSession()
        {
            // StartDate is read-only and not serialized, so even a session rebuilt from JSON gets
            // the current UTC time here.
            this.StartDate = DateTime.UtcNow;
        }

        public System.Guid Id { get; set; }

        public Guid? ProviderId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthScopeType ScopeType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme? Scheme { get; set; }

        public UserModel User { get; set; }

        [JsonIgnore]
        public DateTime StartDate { get; }

        [JsonIgnore]
        public bool Exposed { get; private set; }

        public string ReturnUrl { get; set; }

        public InternalAuthToken InternalToken { get; set; }

        [JsonIgnore]
        public IAuthToken ExternalToken { get; set; }

        /// <summary>
        /// Once set, Exposed is never cleared by anything in this class.
        /// </summary>
        public void Expose()
        {
            this.Exposed = true;
        }
    }
}
