namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A metavariable of a pattern search rule, as matched.
    /// </summary>
    public class MetaVar
    {
    }
}
