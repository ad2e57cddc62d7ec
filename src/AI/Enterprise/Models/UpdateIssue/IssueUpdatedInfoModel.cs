/*
 * Holds an issue's editable state (favorite flag, approval state and exploit details) along with
 * its two identifiers. JSON and MessagePack both use the same camelCase string keys. The
 * attributed constructor lets both deserializers build instances. The other constructor maps a
 * domain issue into this shape.
 */
using AI.Domain.UpdateIssue;
using System;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Issue;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.UpdateIssue;

[JsonObject]
[MessagePackObject]
public sealed class IssueUpdatedInfoModel
{
    [Key("id"), JsonProperty("id")]
    public Guid Id { get; set; }

    [Key("isFavorite"), JsonProperty("isFavorite")]
    public bool IsFavorite { get; set; }

    /// <summary>
    /// In JSON the enum is written as its member name rather than its integer value.
    /// </summary>
    [Key("approvalState"), JsonProperty("approvalState"), JsonConverter(typeof(StringEnumConverter))]
    public IssueApprovalState ApprovalState { get; set; }

    [Key("exploitUrl"), JsonProperty("exploitUrl")]
    public string ExploitUrl { get; set; }

    [Key("exploit"), JsonProperty("exploit")]
    public string Exploit { get; set; }

    [Key("hash"), JsonProperty("hash")]
    public string Hash { get; set; }

    /// <summary>
    /// Deserializers match arguments to keys by parameter name, so the parameter order here does
    /// not matter.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public IssueUpdatedInfoModel(
        bool isFavorite,
        IssueApprovalState approvalState,
        string exploitUrl,
        string exploit,
        Guid id,
        string hash)
    {
        IsFavorite = isFavorite;
        ApprovalState = approvalState;
        ExploitUrl = exploitUrl;
        Exploit = exploit;
        Id = id;
        Hash = hash;
    }

    public IssueUpdatedInfoModel(IssueBase issue)
    {
        IsFavorite = issue.IsFavorite;
        ApprovalState = issue.ApprovalState;
        // The names are crossed over: Id takes InternalId, while Hash takes the issue's Id.
        Id = issue.InternalId;
        Hash = issue.Id;

        // Only vulnerabilities supply exploit fields. Other issues, and vulnerabilities with no
        // Exploit, leave both null.
        if (issue is IssueVulnerability vuln)
        {
            ExploitUrl = vuln.Exploit?.Url;
            Exploit = vuln.Exploit?.Text;
        }
    }
}
