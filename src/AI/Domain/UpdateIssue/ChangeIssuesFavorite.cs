using System;
using System.Collections.Generic;

namespace AI.Domain.UpdateIssue
{
    /// <summary>
    /// Marks issues as favourites, or unmarks them.
    /// </summary>
    public class ChangeIssuesFavorite
    {
        public IReadOnlyCollection<Guid> IssueIds { get; set; }

        public bool IsFavorite { get; set; }

        public string Comment { get; set; }
    }
}
