/*
 * Holds one Elasticsearch log target's connection and filter settings; each property is serialized
 * to JSON and MessagePack under the same camel-case string key, so both formats carry identical
 * names.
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
	public class ElasticSearchTargetModel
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
		/// Newtonsoft writes this level as its numeric value because no string enum converter is
		/// applied here.
		/// </summary>
		[JsonProperty("logLevel"), Key("logLevel")]
		public LogLevel LogLevel { get; set; }
	}
}
