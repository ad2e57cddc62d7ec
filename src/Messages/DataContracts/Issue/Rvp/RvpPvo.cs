namespace Messages.DataContracts.Issue.Rvp
{
    /// <summary>
    /// The RVP data of a vulnerable component, passed on as it is.
    /// </summary>
    public class RvpPvo
    {
    }
}
