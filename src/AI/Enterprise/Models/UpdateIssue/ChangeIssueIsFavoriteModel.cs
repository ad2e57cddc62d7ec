/*
 * Marks or unmarks one issue as a favourite, with a comment.
 */
namespace AI.Enterprise.Models.UpdateIssue;

public class ChangeIssueIsFavoriteModel
{
    public bool IsFavorite { get; set; }

    public string Comment { get; set; }
}
