using System;
using AI.Enterprise.Security.Helpers;
using AI.Enterprise.Security.Mappers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Enterprise.Security.Settings;
using Messages.DataContracts.Enums;
using AI.Enterprise.Contracts.Serialization.JsonConverters;

namespace AI.Enterprise.Security.Model
{
    /// <summary>
    /// Data contract for external authentication provider configuration.
    /// </summary>
    public class AuthProviderViewModel : AuthProviderBaseModel
    {
        /// <summary>
        /// Authentication provider identifier.
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }
    }
}
