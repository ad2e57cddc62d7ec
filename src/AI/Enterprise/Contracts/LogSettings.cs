/*
 * Logging configuration carried as JSON and MessagePack: a log level plus Splunk and Elasticsearch
 * targets, each with a host, a port and enabled and structured flags. LogSettingsChangedMessage
 * wraps a LogSettings instance in a broadcast message with an id, so a change can travel as one
 * message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using MessagePack;
using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts
{
	[JsonObject(memberSerialization: MemberSerialization.OptOut)]
	[MessagePackObject]
	public class ElasticSearchTarget
	{
		#region Properties

		/// <summary>
		/// The target classes use string MessagePack keys equal to the property names, so they
		/// travel as maps, and renaming a property changes the wire key as well as the JSON name.
		/// </summary>
		[JsonProperty(nameof(Host))]
		[Key(nameof(Host))]
		public string Host { get; set; }

		[JsonProperty(nameof(Port))]
		[Key(nameof(Port))]
		public int Port { get; set; }

		[JsonProperty(nameof(IsEnabled))]
		[Key(nameof(IsEnabled))]
		public bool IsEnabled { get; set; }

		[JsonProperty(nameof(IsStructured))]
		[Key(nameof(IsStructured))]
		public bool IsStructured { get; set; }

		#endregion Properties
	}

	[JsonObject(memberSerialization: MemberSerialization.OptOut)]
	[MessagePackObject]
	public class LogSettings
	{
		#region Properties

		/// <summary>
		/// LogSettings uses integer keys 1 to 3, so its MessagePack form is positional; Level is
		/// written in JSON as the enum member name.
		/// </summary>
		[JsonProperty(nameof(Level))]
		[JsonConverter(typeof(StringEnumConverter))]
		[Key(1)]
		public LogLevel Level { get; set; }

		[JsonProperty(nameof(Splunk))]
		[Key(2)]
		public SplunkTarget Splunk { get; set; }


		[JsonProperty(nameof(ElasticSearch))]
		[Key(3)]
		public ElasticSearchTarget ElasticSearch { get; set; }

		#endregion Properties
	}

	[JsonObject(memberSerialization: MemberSerialization.OptOut)]
	[MessagePackObject]
	public class SplunkTarget
	{
		#region Properties

		[JsonProperty(nameof(Host))]
		[Key(nameof(Host))]
		public string Host { get; set; }

		[JsonProperty(nameof(Port))]
		[Key(nameof(Port))]
		public int Port { get; set; }

		[JsonProperty(nameof(IsEnabled))]
		[Key(nameof(IsEnabled))]
		public bool IsEnabled { get; set; }

        [JsonProperty(nameof(IsStructured))]
        [Key(nameof(IsStructured))]
        public bool IsStructured { get; set; }

		#endregion Properties

	}

	[MessagePackObject]
	public sealed class LogSettingsChangedMessage : BroadcastMessage
	{
		#region Properties

		[Key(1)]
		public LogSettings Settings { get; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Assigns a fresh Guid as the message id; both serializers call the two-argument
		/// constructor, which keeps the id from the payload.
		/// </summary>
		public LogSettingsChangedMessage(LogSettings settings) : this(Guid.NewGuid(), settings)
		{
		}

		[JsonConstructor]
		[SerializationConstructor]
		public LogSettingsChangedMessage(Guid id, LogSettings settings) : base(id)
		{
			Settings = settings;
		}

		#endregion Constructors
	}
}
