namespace Messages.DataContracts.VFS.Infrastructure
{
    /// <summary>
    /// A file or folder of a scan's sources: its path relative to the root and where it lies on the
    /// disk; a removed node is one the scan no longer sees.
    /// </summary>
    public class Node
    {
        public string RelativePath { get; set; }

        public string PhysicalPath { get; set; }

        public bool IsRemoved { get; set; }
    }
}
