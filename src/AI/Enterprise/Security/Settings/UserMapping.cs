/*
 * JSON settings entry for a user mapping. StringEnumConverter reads and writes Field as the enum
 * member's name string rather than its number.
 */
using AI.Domain.ExternalAuth.Enums;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Settings
{
	public class UserMapping
	{
		[JsonProperty("field")]
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public UserMappingFieldType Field { get; set; }

		[JsonProperty("value")]
		public string Value { get; set; }

		[JsonProperty("canEdit")]
		public bool CanEdit { get; set; }
	}
}
