/*
 * Broadcasts the issues that changed within one scan result of a project, with each issue reduced
 * to an IssueUpdatedInfo snapshot. A snapshot is built either from a domain IssueBase, copying its
 * flags and ids, or by a deserializer through its full constructor. The outer message uses integer
 * MessagePack keys. The snapshot uses camelCase string keys that match its JSON property names,
 * and its approval state is written to JSON as the enum member name.
 */
using System;
using System.Collections.Generic;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Messages.DataContracts.Issue;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Issue
{
	[MessagePackObject]
	public sealed class IssuesUpdatedMessage : BroadcastMessage
	{
		public IssuesUpdatedMessage (Guid projectId, Guid scanResultId, IReadOnlyCollection<IssueUpdatedInfo> issues)
			: this (Guid.NewGuid(), projectId, scanResultId, issues) { }

		[JsonConstructor]
		public IssuesUpdatedMessage (Guid id, Guid projectId, Guid scanResultId, IReadOnlyCollection<IssueUpdatedInfo> issues) : base (id)
		{
			ProjectId = projectId;
			ScanResultId = scanResultId;
			Issues = issues;
		}

		[Key (1)]
		public Guid ProjectId { get; }

		[Key (2)]
		public Guid ScanResultId { get; }

		[Key (3)]
		public IReadOnlyCollection<IssueUpdatedInfo> Issues { get; }
	}

	[JsonObject(MemberSerialization.OptOut)]
	[MessagePackObject]
	public sealed class IssueUpdatedInfo
	{
		[JsonConstructor, SerializationConstructor]
		public IssueUpdatedInfo (bool isFavorite, IssueApprovalState approvalState, string exploitUrl, string exploit, Guid id, string hash)
		{
			IsFavorite = isFavorite;
			ApprovalState = approvalState;
			ExploitUrl = exploitUrl;
			Exploit = exploit;
			Id = id;
			Hash = hash;
		}

		/// <summary>
		/// Copies the flags and ids from the domain issue; the issue's InternalId becomes Id and
		/// its Id becomes Hash. Exploit fields are filled only for an IssueVulnerability, and they
		/// stay null when its Exploit is null. Any other issue kind leaves both null.
		/// </summary>
		public IssueUpdatedInfo(IssueBase issue)
		{
			IsFavorite = issue.IsFavorite;
			ApprovalState = issue.ApprovalState;
			Id = issue.InternalId;
			Hash = issue.Id;

			if (issue is IssueVulnerability vulnIssue)
			{
				ExploitUrl = vulnIssue.Exploit?.Url;
				Exploit = vulnIssue.Exploit?.Text;
			}
		}

		[Key("id")]
		[JsonProperty("id")]
		public Guid Id { get; set; }

		[Key("isFavorite")]
		[JsonProperty("isFavorite")]
		public bool IsFavorite { get; set; }

		[Key("approvalState")]
		[JsonProperty("approvalState")]
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public IssueApprovalState ApprovalState { get; set; }

		[Key("exploitUrl")]
		[JsonProperty("exploitUrl")]
		public string ExploitUrl { get; set; }

		[Key("exploit")]
		[JsonProperty("exploit")]
		public string Exploit { get; set; }

		[Key("hash")]
		[JsonProperty("hash")]
		public string Hash { get; set; }
	}
}
