using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.UpdateIssue;

/// <summary>
/// Marks issues as favourites, or unmarks them.
/// </summary>
public class ChangeIssuesFavoriteModel
{
    public IReadOnlyCollection<Guid> IssueIds { get; set; }

    public bool IsFavorite { get; set; }

    public string Comment { get; set; }
}
