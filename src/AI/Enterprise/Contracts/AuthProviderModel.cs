/*
 * Describes an authentication provider for JSON: the numeric Id is never serialized, SettingsId is
 * written and read under the key "Id", and Scheme travels as its enum name.
 */
using AI.Enterprise.Configuration;
using System;

using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts
{
    public class AuthProviderModel
    {
        [JsonIgnore]
        public long Id { get; set; }

        [JsonProperty("Id")]
        public Guid SettingsId { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }

        public bool Enabled { get; set; }
    }
}
