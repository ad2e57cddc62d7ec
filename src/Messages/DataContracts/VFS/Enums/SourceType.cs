/*
 * What a project's sources are: none, a file, a folder or version control.
 */
namespace Messages.DataContracts.VFS.Enums
{
    public enum SourceType
    {
        None,
        File,
        Folder,
        VersionControl
    }
}
