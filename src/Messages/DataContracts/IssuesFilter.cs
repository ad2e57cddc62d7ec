/*
 * An empty class; it declares no filter criteria of its own.
 */
namespace Messages.DataContracts
{
    public class IssuesFilter
    {
    }
}
