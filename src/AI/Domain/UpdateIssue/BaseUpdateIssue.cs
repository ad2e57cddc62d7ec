namespace AI.Domain.UpdateIssue
{
    /// <summary>
    /// A change of an issue, with the user's comment on it.
    /// </summary>
    public class BaseUpdateIssue
    {
        public string Comment { get; set; }
    }
}
