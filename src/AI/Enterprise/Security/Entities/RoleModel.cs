using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Domain.Permission;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// The information about Spas role.
    /// </summary>
    public class RoleModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current role is an administrator.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is administrator; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a global.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a global; otherwise, <c>false</c>.
        /// </value>
        public bool IsGlobal { get; set; }

        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        /// <value>
        /// The permissions.
        /// </value>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermissionType[] Permissions { get; set; }
    }
}
