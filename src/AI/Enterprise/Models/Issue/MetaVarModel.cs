namespace AI.Enterprise.Models.Issue;

/// <summary>
/// A metavariable of a pattern search rule, as matched.
/// </summary>
public class MetaVarModel
{
}
