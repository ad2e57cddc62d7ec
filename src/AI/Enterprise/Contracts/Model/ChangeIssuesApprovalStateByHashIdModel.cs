/*
 * MessagePack contract pairing string-keyed issue approval states with one comment and a scan
 * result identifier.
 */
using AI.Domain.UpdateIssue;
using System;
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Contracts.Model;

[MessagePackObject]
public class ChangeIssuesApprovalStateByHashIdModel
{
    /// <summary>
    /// These integer keys fix the MessagePack positions, so renumbering them breaks already
    /// serialized payloads.
    /// </summary>
    [Key(1)]
    public IReadOnlyDictionary<string, IssueApprovalState> IssuesStates { get; set; }

    [Key(2)]
    public string Comment { get; set; }

    [Key(3)]
    public Guid ScanResultId { get; set; }
}
