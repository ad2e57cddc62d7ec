/*
 * Kinds of object a change can concern; None is the default, 0.
 */
namespace AI.Enterprise.Contracts
{
    public enum ChangeObjectType
    {
        None,
        IssueApprovalState,
        Favorite,
        Exploit,
        ScanQueueItem
    }
}
