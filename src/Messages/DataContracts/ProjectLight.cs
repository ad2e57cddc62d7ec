/*
 * An empty class with no members declared at this point.
 */
namespace Messages.DataContracts
{
    public class ProjectLight
    {
    }
}
