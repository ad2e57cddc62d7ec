namespace AI.Enterprise.Models.Issue;

/// <summary>
/// A piece of the scanned code, with the kind of place it is.
/// </summary>
public class CodeChunkModel
{
    public string Text { get; set; }

    public string Type { get; set; }
}
