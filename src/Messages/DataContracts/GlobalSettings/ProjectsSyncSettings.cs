namespace Messages.DataContracts.GlobalSettings
{
    /// <summary>
    /// Server-wide switches for which project data is synchronized.
    /// </summary>
    public class ProjectsSyncSettings
    {
        public bool EnableIssuesStateSync { get; set; }
        public bool EnableFilesExclusionsSync { get; set; }
    }
}
