namespace AI.Enterprise.Models.Issue;

/// <summary>
/// The vulnerable code of an issue: the request that exploits it and its additional condition,
/// empty when there is none.
/// </summary>
public class VulnerableCodeModel
{
    public string RequestExploit { get; set; }

    public string Condition { get; set; }
}
