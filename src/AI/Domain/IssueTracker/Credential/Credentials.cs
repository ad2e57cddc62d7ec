namespace AI.Domain.IssueTracker.Credential
{
    /// <summary>
    /// How an issue tracker connection signs in; the subclass of <see cref="Type"/> holds the
    /// secrets.
    /// </summary>
    public class Credentials
    {
        public Credentials(IssueTrackerAuthType type)
        {
            Type = type;
        }

        public IssueTrackerAuthType Type { get; }
    }
}
