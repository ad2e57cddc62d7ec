namespace Messages.DataContracts.ScanSettings.Settings
{
    /// <summary>
    /// Sources uploaded as files.
    /// </summary>
    public class LocalFilesSettings
    {
        public string ScanTargetName { get; set; }

        public bool HidePathAndUser { get; set; }
    }
}
