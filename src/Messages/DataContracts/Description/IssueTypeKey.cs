using MessagePack;

namespace Messages.DataContracts.Description
{
    /// <summary>
    /// Names the issue type whose description IssueInvalidatedMessage invalidates.
    /// </summary>
    [MessagePackObject]
    public class IssueTypeKey
    {
    }
}
