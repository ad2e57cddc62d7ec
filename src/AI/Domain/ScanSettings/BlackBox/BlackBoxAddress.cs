/*
 * Target address for a black-box scan with its format, which JSON writes as the enum member name
 * rather than a number.
 */
#region Usings

using AI.Domain.ScanSettings.BlackBox.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion

namespace AI.Domain.ScanSettings.BlackBox
{
	[MessagePackObject]
	public class BlackBoxAddress
	{
		[Key(0)]
		[JsonProperty("format")]
		[JsonConverter(typeof(StringEnumConverter))]
		public BlackBoxFormat Format { get; set; }

		[Key(1)]
		[JsonProperty("address")]
		public string? Address { get; set; }
	}
}
