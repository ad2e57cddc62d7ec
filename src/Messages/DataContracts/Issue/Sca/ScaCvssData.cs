using AI.Domain.Issue;

namespace Messages.DataContracts.Issue.Sca
{
    /// <summary>
    /// A CVSS rating of an advisory: the level, the score and the vector.
    /// </summary>
    public class ScaCvssData
    {
        public IssueLevel Level { get; set; }

        public float Score { get; set; }

        public string Vector { get; set; }
    }
}
