/*
 * Declares DirectoryContent as a class with no members, so it carries no data.
 */
namespace Messages.Common.DirectoryContent
{
    public class DirectoryContent
    {
    }
}
