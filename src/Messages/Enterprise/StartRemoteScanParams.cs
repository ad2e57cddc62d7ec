namespace Messages.Enterprise
{
    /// <summary>
    /// A request to scan a project that the server creates first; the mapping profile turns it into
    /// the parameters of that creation.
    /// </summary>
    public class StartRemoteScanParams
    {
    }
}
