namespace Messages.DataContracts
{
    /// <summary>
    /// Where a scan ran: the version of the installation that ran it.
    /// </summary>
    public class ScanEnvironment
    {
        public ComponentVersion InstallatorVersion { get; set; }
    }
}
