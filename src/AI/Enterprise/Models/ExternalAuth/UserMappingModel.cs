/*
 * Maps a user field, written as its enum name, to a value, with a flag for whether the value can
 * be edited.
 */
using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class UserMappingModel
    {
        [JsonProperty("field")]
        [JsonConverter(typeof(StringEnumConverter))]
        public UserMappingFieldType Field { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("canEdit")]
        public bool CanEdit { get; set; }
    }
}
