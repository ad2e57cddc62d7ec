/*
 * Broadcast notification listing the issues of one project and scan result whose user-facing
 * attributes changed, with one IssueUpdatedInfo per issue. An IssueUpdatedInfo is built in one of
 * two ways. It can be copied from a domain issue: the favorite flag, approval state, both
 * identifiers and, for vulnerabilities, the exploit data. Or a deserializer can rebuild it through
 * its full constructor. The message itself only holds the collection it is given.
 */
using System;
using System.Collections.Generic;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Messages.DataContracts.Issue;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Issue
{
    /// <summary>
    /// Represents issue updated message to agent.
    /// </summary>
    [MessagePackObject]
    public sealed class IssuesUpdatedMessage : BroadcastMessage
    {
        /// <summary>
        /// Gives the message a new random id. The collection is stored as passed, without a copy,
        /// so later changes to it by the caller show through Issues.
        /// </summary>
        public IssuesUpdatedMessage(Guid projectId, Guid scanResultId,
            IReadOnlyCollection<IssueUpdatedInfo> issues)
            : this(Guid.NewGuid(), projectId, scanResultId, issues)
        {
        }

        [JsonConstructor]
        public IssuesUpdatedMessage(Guid id, Guid projectId, Guid scanResultId,
            IReadOnlyCollection<IssueUpdatedInfo> issues)
            : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            Issues = issues;
        }

        /// <summary>
        /// Project identifier.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Scan result identifier.
        /// </summary>
        [Key(2)]
        public Guid ScanResultId { get; }

        /// <summary>
        /// List of issues identifiers to be updated.
        /// </summary>
        [Key(3)]
        public IReadOnlyCollection<IssueUpdatedInfo> Issues { get; }
    }

    /// <summary>
    /// Issue additional info.
    /// </summary>
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public sealed class IssueUpdatedInfo
    {
        /// <summary>
        /// This type uses MessagePack string keys that match its JSON property names, so both
        /// formats carry the same field names. The message above uses integer keys instead.
        /// </summary>
        [Key("id")]
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [Key("isFavorite")]
        [JsonProperty("isFavorite")]
        public bool IsFavorite { get; set; }

        /// <summary>
        /// In JSON the approval state is written and read as the enum member name rather than its
        /// number.
        /// </summary>
        [Key("approvalState")]
        [JsonProperty("approvalState")]
        [JsonConverter(typeof(StringEnumConverter))]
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

        [JsonConstructor]
        [SerializationConstructor]
        public IssueUpdatedInfo(bool isFavorite, IssueApprovalState approvalState, string exploitUrl,
            string exploit, Guid id, string hash)
        {
            IsFavorite = isFavorite;
            ApprovalState = approvalState;
            ExploitUrl = exploitUrl;
            Exploit = exploit;
            Id = id;
            Hash = hash;
        }

        /// <summary>
        /// Maps a domain issue into the wire shape. A null issue throws NullReferenceException on
        /// the first property read.
        /// </summary>
        public IssueUpdatedInfo(IssueBase issue)
        {
            IsFavorite = issue.IsFavorite;
            ApprovalState = issue.ApprovalState;
            // Id receives the issue's InternalId while Hash receives the issue's Id, so the names
            // are crossed relative to the source object.
            Id = issue.InternalId;
            Hash = issue.Id;
            // Only vulnerabilities carry exploit data, so for any other issue kind ExploitUrl and
            // Exploit stay null. A vulnerability with no Exploit also leaves both null through the
            // null-conditional reads.
            if (issue is IssueVulnerability vulnerability)
            {
                ExploitUrl = vulnerability.Exploit?.Url;
                Exploit = vulnerability.Exploit?.Text;
            }
        }
    }
}
