/*
 * Common provider fields, serialized with lowercase JSON names. Name passes through
 * WritingHtmlEscapeConverter, and StringEnumConverter writes Scheme as its enum name.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Configuration;
using Newtonsoft.Json;
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ExternalAuth
{
    public abstract class AuthProviderBaseModel
    {
        [JsonProperty("name")]
        [JsonConverter(typeof(WritingHtmlEscapeConverter))]
        public string Name { get; set; }

        [JsonProperty("scheme")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme Scheme { get; set; }
    }
}
