/*
 * String keys for change-history details. They are const fields, so callers get a copy of each
 * value at compile time and only see a changed value after they are rebuilt.
 */
namespace AI.Enterprise.Contracts.ChangeHistory
{
    public static class DetailsNames
    {
        public const string IssueApprovalStateStateName = "IssueApprovalState";
        public const string IssueFavoriteName = "Favorite";
        public const string IssueExploitName = "Exploit";
        public const string TicketId = "TicketId";
        public const string TicketConnectionId = "TicketConnectionId";
        public const string TicketTrackerType = "TicketTrackerType";
        public const string TicketProjectId = "TicketProjectId";
        public const string TicketCollectionId = "TicketCollectionId";
        /// <summary>
        /// The value is "ScanStatusType", not the member name, so data under this key uses that
        /// string.
        /// </summary>
        public const string ScanQueueStatusType = "ScanStatusType";
        public const string AgentId = "AgentId";
        public const string FinishedDateTime = "FinishedDateTime";
    }
}
