/*
 * JSON settings entry for a role mapping. RoleMappingsExtensions persists Field, Values and
 * GlobalRoleId, but not Role.
 */
using AI.Domain.Permission;
using Newtonsoft.Json;


namespace AI.Enterprise.Security.Settings
{
	public class RoleMapping
	{
		[JsonProperty("field")]
		public string Field { get; set; }

		[JsonProperty("values")]
		public string[] Values { get; set; }

		[JsonProperty("globalRoleId")]
		public long? GlobalRoleId { get; set; }

		[JsonProperty("role")]
		public MemberRole Role { get; set; }
	}
}
