/*
 * Obsolete scan-result models serialized with Newtonsoft attributes. ScanResultModel ties a scan's
 * ids and date to its progress, environment and statistics. ScanStatisticModel holds per-severity
 * issue counts, file and URL coverage, duration and an optional policy state. It is also mapped
 * for MessagePack with the same key names as its JSON, so both formats name fields alike.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts;
using System;

namespace AI.Enterprise.Models.PreviousVersion.ScanResult
{
	using Newtonsoft.Json;

	using AI.Enterprise.Models.ScanResult;
	using AI.Enterprise.Models.ScanScheduler;

	using Messages.DataContracts.Enums;

	#region ScanResult

	/// <summary>
	/// Carries only JSON attributes, unlike the ScanStatisticModel it holds.
	/// </summary>
	[Obsolete]
	public sealed class ScanResultModel
	{
		[JsonProperty("id")]
		public Guid Id { get; set; }

		[JsonProperty("projectId")]
		public Guid ProjectId { get; set; }

		[JsonProperty("settingsId")]
		public Guid SettingsId { get; set; }

		[JsonProperty("scanDate")]
		public DateTime ScanDate { get; set; }

		[JsonProperty("progress")]
		public ScanProgressModel Progress { get; set; }

		[JsonProperty("statistic")]
		public ScanStatisticModel Statistic { get; set; }

		[JsonProperty("scanEnvironment")]
		public ScanEnvironmentModel ScanEnvironment { get; set; }

		/// <summary>
		/// Gets or sets a Boolean value indicating whether this scan was started from scan queue.
		/// </summary>
		[JsonProperty("isRunFromQueue")]
		public Boolean IsRunFromQueue { get; set; }
	}

	#endregion

	#region ScanStatistic

	/// <summary>
	/// String keys make MessagePack write this type as a map. Renaming a key stops older data from
	/// filling that property.
	/// </summary>
	[MessagePack.MessagePackObject]
	[Obsolete]
	public sealed class ScanStatisticModel
	{
		[JsonProperty("high"), MessagePack.Key("high")]
		public Int32 High { get; set; }

		[JsonProperty("medium"), MessagePack.Key("medium")]
		public Int32 Medium { get; set; }

		[JsonProperty("low"), MessagePack.Key("low")]
		public Int32 Low { get; set; }

		[JsonProperty("potential"), MessagePack.Key("potential")]
		public Int32 Potential { get; set; }

		/// <summary>
		/// Total is assigned on its own; nothing here keeps it equal to High + Medium + Low +
		/// Potential.
		/// </summary>
		[JsonProperty("total"), MessagePack.Key("total")]
		public Int32 Total { get; set; }

		[JsonProperty("filesTotal"), MessagePack.Key("filesTotal")]
		public Int32 FilesTotal { get; set; }

		/// <summary>
		/// Nothing here checks FilesScanned against FilesTotal, or UrlsScanned against UrlsTotal.
		/// </summary>
		[JsonProperty("filesScanned"), MessagePack.Key("filesScanned")]
		public Int32 FilesScanned { get; set; }

		[JsonProperty("urlsScanned"), MessagePack.Key("urlsScanned")]
		public Int32 UrlsScanned { get; set; }

		[JsonProperty("urlsTotal"), MessagePack.Key("urlsTotal")]
		public Int32 UrlsTotal { get; set; }

		[JsonProperty("scanDuration"), MessagePack.Key("scanDuration")]
		public TimeSpan ScanDuration { get; set; }

		/// <summary>
		/// Nullable, so a missing policy state is written as null rather than the enum's default
		/// member.
		/// </summary>
		[JsonProperty("policyState"), MessagePack.Key("policyState")]
		public PolicyState? PolicyState { get; set; }
	}

	#endregion
}
