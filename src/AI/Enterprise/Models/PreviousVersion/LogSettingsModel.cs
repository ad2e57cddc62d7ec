/*
 * Top-level logging settings, pairing a file logging level with the external targets, each keyed
 * by the same string in JSON and MessagePack.
 */
using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.PreviousVersion
{
	[MessagePackObject]
	[JsonObject(MemberSerialization.OptOut)]
	public class LogSettingsModel
	{
		/// <summary>
		/// The converter reads and writes this level by name in JSON, unlike the numeric levels
		/// nested in each external target.
		/// </summary>
		[JsonProperty("fileLoggingLevel"), MessagePack.Key("fileLoggingLevel")]
		[Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
		public LogLevel FileLoggingLevel { get; set; }
		[JsonProperty("externalLoggingSettings"), Key("externalLoggingSettings")]
		public ExternalLoggingSettingsModel ExternalLoggingSettings { get; set; }
	}
}
