/*
 * A list of issue ids sent or returned as one body.
 */
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Issue;

public class IssueIdsModel
{
    public List<Guid> IssueIds { get; set; }
}
