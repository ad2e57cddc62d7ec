namespace AI.Enterprise.Models.UpdateIssue;

/// <summary>
/// A change of an issue, with the user's comment on it.
/// </summary>
public class BaseUpdateIssueModel
{
    public string Comment { get; set; }
}
