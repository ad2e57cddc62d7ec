/*
 * Groups the Splunk and Elasticsearch targets; either may be null after deserialization when its
 * key is absent, since neither property is initialized here.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.PreviousVersion
{
	[MessagePackObject]
	[JsonObject(MemberSerialization.OptOut)]
	public class ExternalLoggingSettingsModel
	{
		[JsonProperty("splunk"), Key("splunk")]
		public SplunkTargetModel Splunk { get; set; }
		[JsonProperty("elasticSearch"), Key("elasticSearch")]
		public ElasticSearchTargetModel ElasticSearch { get; set; }
	}
}
