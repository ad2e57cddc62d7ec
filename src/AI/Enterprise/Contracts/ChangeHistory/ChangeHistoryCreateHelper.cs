/*
 * Builds ProjectChangeHistoryRow records for the project history log from four kinds of change: an
 * issue diff, a scan queue item update, a ticket link or unlink, and a plain comment. Each public
 * factory fills the shared row fields and stamps ChangedDateTime with local DateTime.Now. Each
 * also attaches a Details map from field name to an old/new string pair. Issue rows are first
 * classified by GetIssueChangeObjectType, and GetIssueDetails then builds the map for that one
 * category. Scan queue rows compare the old and new items field by field through
 * AddDetailIfChange.
 */
using AI.Domain.IssueTracker;
using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ChangeHistory
{
    public static class ChangeHistoryCreateHelper
    {
        /// <summary>
        /// Only one category is recorded per call, chosen by GetIssueChangeObjectType's priority,
        /// so the diff is classified before Details is built. When nothing relevant changed, the
        /// type is None and Details is null.
        /// </summary>
        public static ProjectChangeHistoryRow CreateFromIssue(Guid projectId, string comment, string userSid, IssueBase issue, IssueDiff issueDiff)
        {
            ChangeObjectType changeObjectType = GetIssueChangeObjectType(issueDiff);
            return new ProjectChangeHistoryRow
            {
                RelatedEntityId = issue.Id,
                ChangeObjectType = changeObjectType,
                UserSid = userSid,
                Comment = comment,
                ChangedDateTime = DateTime.Now,
                Details = GetIssueDetails(changeObjectType, issueDiff),
                ProjectId = projectId
            };
        }

        /// <summary>
        /// newItem supplies the related entity and the project, while oldItem may be null for a
        /// newly added queue item. The related entity id is the scan result id, not the queue
        /// item's own Id.
        /// </summary>
        public static ProjectChangeHistoryRow CreateFromScanQueueItem(ScanQueueItem oldItem, ScanQueueItem newItem, string userSid)
        {
            return new ProjectChangeHistoryRow
            {
                RelatedEntityId = newItem.ScanResultId.ToString(),
                ChangeObjectType = ChangeObjectType.ScanQueueItem,
                UserSid = userSid,
                ChangedDateTime = DateTime.Now,
                Details = GetScanQueueItemDetails(oldItem, newItem),
                ProjectId = newItem.ProjectId
            };
        }

        /// <summary>
        /// isRemoved decides which side of each pair holds the ticket values: an unlink stores them
        /// as old values with a null new value, and a link stores them as new values with a null
        /// old value. A null ticketLink gives null Details.
        /// </summary>
        public static ProjectChangeHistoryRow CreateFromTicket(ChangeObjectType changeObjectType, Guid projectId, TicketLink ticketLink, string comment, string userSid, string entityId, bool isRemoved = false)
        {
            ProjectChangeHistoryRow changeHistoryRow = new ProjectChangeHistoryRow
            {
                RelatedEntityId = entityId,
                ChangeObjectType = changeObjectType,
                UserSid = userSid,
                Comment = comment,
                ChangedDateTime = DateTime.Now,
                ProjectId = projectId,
                Details = ticketLink == null ? null : new Dictionary<string, ChangeHistoryDetail>() {
                    {"TicketId", isRemoved ? new ChangeHistoryDetail(ticketLink.TicketId, null) : new ChangeHistoryDetail(null, ticketLink.TicketId)},
                    {"TicketConnectionId", isRemoved ? new ChangeHistoryDetail(ticketLink.ConnectionId.ToString(), null) : new ChangeHistoryDetail(null, ticketLink.ConnectionId.ToString())},
                    {"TicketTrackerType", isRemoved ? new ChangeHistoryDetail(ticketLink.TrackerType.ToString(), null) : new ChangeHistoryDetail(null, ticketLink.TrackerType.ToString())},
                }
            };

            // Adds one tracker-specific key to the three shared ones by casting the link to the
            // subclass that matches its TrackerType. Other tracker types, or a null link, match no
            // case and leave the row unchanged.
            switch (ticketLink?.TrackerType)
            {
                case TrackerType.Jira:
                    JiraTicketLink jiraTicketLink = (JiraTicketLink)ticketLink;
                    changeHistoryRow.Details["TicketProjectId"] = isRemoved ? new ChangeHistoryDetail(jiraTicketLink.ProjectId.ToString(), null) : new ChangeHistoryDetail(null, jiraTicketLink.ProjectId.ToString());                  
                    break;
                case TrackerType.TFS:
                    TfsTicketLink tfsTicketLink = (TfsTicketLink)ticketLink;
                    changeHistoryRow.Details["TicketCollectionId"] = isRemoved ? new ChangeHistoryDetail(tfsTicketLink.CollectionId.ToString(), null) : new ChangeHistoryDetail(null, tfsTicketLink.CollectionId.ToString()); 
                    break;
            }

            return changeHistoryRow;
        }

        /// <summary>
        /// No Details map is attached, so readers of such rows see null Details.
        /// </summary>
        public static ProjectChangeHistoryRow CreateFromComment(ChangeObjectType changeObjectType, Guid projectId, string comment, string userSid, string entityId)
        {
            return new ProjectChangeHistoryRow
            {
                RelatedEntityId = entityId,
                ChangeObjectType = changeObjectType,
                UserSid = userSid,
                Comment = comment,
                ChangedDateTime = DateTime.Now,
                Details = null,
                ProjectId = projectId
            };
        }

        /// <summary>
        /// Approval state and favorite values are stored through ToString, and exploits as JSON of
        /// each side. The Exploit branch repeats the type and inequality test, so a diff without a
        /// changed exploit gives null; None and any other category also give null.
        /// </summary>
        private static Dictionary<string, ChangeHistoryDetail> GetIssueDetails(ChangeObjectType changeObjectType, IssueDiff issueDiff)
        {
            switch(changeObjectType)
            {
                case ChangeObjectType.IssueApprovalState:
                    return new Dictionary<string, ChangeHistoryDetail>() {
                        { "IssueApprovalState", new ChangeHistoryDetail(issueDiff.OldApprovalState.ToString(), issueDiff.NewApprovalState.ToString()) }
                    };

                case ChangeObjectType.Exploit:
                    if (issueDiff is IssueVulnerabilityDiff issueVulnerabilityDiff && !Equals(issueVulnerabilityDiff.OldExploit, issueVulnerabilityDiff.NewExploit))
                    {
                        return new Dictionary<string, ChangeHistoryDetail>() {
                             { "Exploit", new ChangeHistoryDetail(JsonConvert.SerializeObject(issueVulnerabilityDiff.OldExploit), JsonConvert.SerializeObject(issueVulnerabilityDiff.NewExploit)) }
                        };
                    }
                    return null;

                case ChangeObjectType.Favorite:
                    return new Dictionary<string, ChangeHistoryDetail>() {
                        { "Favorite", new ChangeHistoryDetail(issueDiff.OldIsFavorite.ToString(), issueDiff.NewIsFavorite.ToString()) }
                    };

                default:
                    return null;                    
            }
        }

        /// <summary>
        /// Checks run in a fixed priority: approval state, then favorite, then exploit. Example: if
        /// both the approval state and the favorite flag changed, the result is IssueApprovalState,
        /// so the favorite change is not recorded in this row. Exploit changes count only for an
        /// IssueVulnerabilityDiff and are compared with the static object.Equals, which allows null
        /// on either side.
        /// </summary>
        private static ChangeObjectType GetIssueChangeObjectType(IssueDiff issueDiff)
        {
            if (issueDiff.OldApprovalState != issueDiff.NewApprovalState)
                return ChangeObjectType.IssueApprovalState;
            else if (issueDiff.OldIsFavorite != issueDiff.NewIsFavorite)
                return ChangeObjectType.Favorite;
            else if (issueDiff is IssueVulnerabilityDiff issueVulnerabilityDiff && !Equals(issueVulnerabilityDiff.OldExploit, issueVulnerabilityDiff.NewExploit))
                return ChangeObjectType.Exploit;
            else
                return ChangeObjectType.None;
        }

        /// <summary>
        /// With no old item, only the status is recorded, as a new value. Otherwise status, agent
        /// and finished time are compared in that order and only the differing fields are added, so
        /// the map is empty when none of the three changed.
        /// </summary>
        private static Dictionary<string, ChangeHistoryDetail> GetScanQueueItemDetails(ScanQueueItem oldItem, ScanQueueItem newItem)
        {
            var details = new Dictionary<string, ChangeHistoryDetail>();
            if (oldItem == null)
            {
                details.Add("ScanStatusType", new ChangeHistoryDetail(null, newItem.StatusType.ToString()));
            }
            else
            {
                AddDetailIfChange(details, () => oldItem.StatusType, () => newItem.StatusType, "ScanStatusType");
                AddDetailIfChange(details, () => oldItem.AgentId, () => newItem.AgentId, "AgentId");
                AddDetailIfChange(details, () => oldItem.FinishedDateTime, () => newItem.FinishedDateTime, "FinishedDateTime");
            }

            return details;
        }

        /// <summary>
        /// Both getters run at once, so the lambdas only let one helper take properties of any
        /// type. Values are compared with the static object.Equals, which accepts nulls.
        /// Dictionary.Add rejects a key that is already present, so each detailsName is used once
        /// per map.
        /// </summary>
        private static void AddDetailIfChange<T>(Dictionary<string, ChangeHistoryDetail> details, Func<T> GetOldItemFunc, Func<T> GetNewItemFunc, string detailsName)
        {
            var oldItem = GetOldItemFunc.Invoke();
            var newItem = GetNewItemFunc.Invoke();

            if(!Equals(oldItem, newItem))
            {
                details.Add(detailsName, new ChangeHistoryDetail(oldItem.ToString(), newItem.ToString()));
            }
        }
    }
}
