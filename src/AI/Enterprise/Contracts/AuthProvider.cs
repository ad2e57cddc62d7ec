/*
 * Describes an authentication provider entry with a name, scheme and enabled flag. In JSON the
 * numeric Id is hidden, SettingsId appears under the name "Id", and Scheme is written as its enum
 * name.
 */
using AI.Enterprise.Configuration;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Contracts
{
    public class AuthProvider
    {
        #region Properties
        [JsonIgnore]
        public long Id { get; set; }

        [JsonProperty("Id")]
        public Guid SettingsId { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }

        public bool Enabled { get; set; }
        #endregion Properties
    }
}
