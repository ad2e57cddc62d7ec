using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Data contract for mapping input values with user properties.
    /// </summary>
    public class UserMappingModel
    {
        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        [JsonProperty("field")]
        [JsonConverter(typeof(StringEnumConverter))]
        public UserMappingFieldType Field { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the flag that user can or cannot edit this field.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        [JsonProperty("canEdit")]
        public bool CanEdit { get; set; }
    }
}
