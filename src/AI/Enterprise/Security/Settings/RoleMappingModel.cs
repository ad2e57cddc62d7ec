using Newtonsoft.Json;

namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Data contract for mapping input values with user roles.
    /// </summary>
    public class RoleMappingModel
    {
        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        [JsonProperty("field")]
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        [JsonProperty("values")]
        public string[] Values { get; set; }

        /// <summary>
        /// Gets or sets the global role identifier.
        /// </summary>
        /// <value>
        /// The global role identifier.
        /// </value>
        [JsonProperty("globalRoleId")]
        public long? GlobalRoleId { get; set; }
    }
}
