/*
 * Holds one Splunk log target's host, port, enabled and structured flags and log level, matching
 * the Elasticsearch target property for property under the same keys.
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
	public class SplunkTargetModel
	{
		[JsonProperty("host"), Key("host")]
		public string Host { get; set; }
		[JsonProperty("port"), Key("port")]
		public int Port { get; set; }
		[JsonProperty("isEnabled"), Key("isEnabled")]
		public bool IsEnabled { get; set; }
		[JsonProperty("isStructured"), Key("isStructured")]
		public bool IsStructured { get; set; }
		/// <summary>
		/// With no string enum converter, this level is written to JSON as a number.
		/// </summary>
		[JsonProperty("logLevel"), Key("logLevel")]
		public LogLevel LogLevel { get; set; }
	}
}
