/*
 * Holds the string names used for notifications and scan agent messages, grouped into project,
 * scan, issue, client connection, server state, history, scan agent and permission events. The
 * string value is what gets sent, not the field name, and several values differ from their field
 * names. These are const fields, so their values are copied into each assembly that uses them when
 * it is compiled. Changing a value therefore needs those assemblies rebuilt, so that the sending
 * and receiving sides keep the same string.
 */
namespace AI.Enterprise.Contracts
{
    public static class NotificationsConstant
    {
        /// <summary>
        /// Events for the project lifecycle, its settings and its source code.
        /// </summary>
        public const string ProjectCreatedNotificationName = "ProjectCreated";
        public const string ProjectViewChangePermissionNotificationName = "ProjectViewChangePermission";
        public const string ProjectMembersChangePermissionNotificationName = "ProjectMembersChangePermission";        
        public const string ProjectDeletedNotificationName = "ProjectDeleted";
        public const string ProjectUpdatedNotificationName = "ProjectUpdated";
        public const string ProjectNameUpdatedNotificationName = "ProjectNameUpdated";
        public const string ProjectFilePatternsUpdatedNotificationName = "ProjectFilePatternsUpdated";
        /// <summary>
        /// The field name lacks the suffix, but the name sent is ProjectsCountChanged.
        /// </summary>
        public const string ProjectsCountNotificationName = "ProjectsCountChanged";
        public const string ProjectSourceDeletedNotificationName = "ProjectSourceDeleted";
        public const string ProjectSourceUpdatingNotificationName = "ProjectSourceUpdating";
        public const string ProjectSourceUpdatedNotificationName = "ProjectSourceUpdated";

        /// <summary>
        /// Events for scan results, the scan queue and scan progress.
        /// </summary>
        public const string ScanResultRemovedNotificationName = "ScanResultRemoved";
        public const string ScanEnqueuedNotificationName = "ScanEnqueued";
        public const string ScanDequeuedNotificationName = "ScanDequeued";
        public const string ScanStartedNotificationName = "ScanStarted";
        public const string ScanProgressNotificationName = "ScanProgress";
        public const string ScanCompletedNotificationName = "ScanCompleted";
        public const string ScanDeltaNotificationName = "ScanDelta";
        public const string IncrementalScanCheckNotificationName = "IncrementalScanCheck";
        
        /// <summary>
        /// These two values drop the Upserted part that the field names carry. Events for issue
        /// updates and ticket links follow.
        /// </summary>
        public const string IssueMetadataUpsertedNotificationName = "IssueMetadata";
        public const string IssueDescriptionUpsertedNotificationName = "IssueDescription";
        public const string IssuesUpdatedNotificationName = "IssuesUpdated";
        public const string TicketLinkedToIssueNotificationName = "TicketLinkedToIssue";
        public const string TicketUnlinkedFromIssueNotificationName = "TicketUnlinkedFromIssue";
        public const string StartChangingIssuesStatesNotificationName = "StartChangingIssuesStates";
        public const string FinishChangingIssuesStatesNotificationName = "FinishChangingIssuesStates";
        
        /// <summary>
        /// Events for client synchronization, notification subscription and token refresh.
        /// </summary>
        public const string NeedSyncClientStateNotificationName = "NeedSyncClientState";
        public const string NeedUpdateConnectedDateNotificationName = "NeedUpdateConnectedDate";
        public const string SubscribeOnNotificationNotificationName = "SubscribeOnNotification";
        public const string UnsubscribeOnNotificationNotificationName = "UnsubscribeOnNotification";
        /// <summary>
        /// The value is CacheReset, without the doubled Notification in the field name.
        /// </summary>
        public const string CacheResetNotificationNotificationName = "CacheReset";
        public const string NeedRefreshTokenNotificationName = "NeedRefreshToken";
        
        /// <summary>
        /// Events for product updates and server-wide settings, rules, issue tracker connections,
        /// certificates and license.
        /// </summary>
        public const string UpdateStatusChangedNotificationName = "UpdateStatusChanged";
        public const string UpdateProgressChangedNotificationName = "UpdateProgressChanged";        
        /// <summary>
        /// The value adds an Uploaded suffix that the field name lacks.
        /// </summary>
        public const string NewVersionOfProductNotificationName = "NewVersionOfProductUploaded";
        public const string NewPackageUploadedNotificationName = "NewPackageUploaded";
        public const string ActiveScansChangedNotificationName = "ActiveScansChanged";
        public const string SettingsChangedNotificationName = "SettingsChanged";
        public const string SastRulesChangedNotificationName = "SastRulesChanged";
        public const string YaraRulesChangedNotificationName = "YaraRulesChanged";
        public const string PoliciesRulesChangedNotificationName = "PoliciesRulesChanged";
        public const string PermissionsSettingsChangedNotificationName = "PermissionsSettingsChanged";
        public const string IssueTrackerIntegrationChangedNotificationName = "IssueTrackerIntegrationChanged";
        public const string IssueTrackerConnectionAddedNotificationName = "IssueTrackerConnectionAdded";
        public const string IssueTrackerConnectionDeletedNotificationName = "IssueTrackerConnectionDeleted";
        public const string IssueTrackerConnectionChangedNotificationName = "IssueTrackerConnectionChanged";
        public const string LogSettingsChangedNotificationName = "LogSettingsChanged";
        public const string ServerCertWillExpiredNotificationName = "ServerCertWillExpired";
        public const string ServerCertChangedNotificationName = "ServerCertChanged";
        public const string LicenseChangedNotificationName = "LicenseChanged";

        public const string ProjectHistoryChangedNotificationName = "ProjectHistoryChanged";

        /// <summary>
        /// These names end in Message rather than NotificationName, but they are plain strings like
        /// the rest.
        /// </summary>
        public const string ScanAgentRegisteredMessage = "ScanAgentRegistered";
        public const string ScanAgentDeletedMessage = "ScanAgentDeleted";
        public const string ScanAgentStatusChangedMessage = "ScanAgentStatusChanged";

        public const string GlobalMembersChangePermissionNotificationName = "GlobalMembersChangePermission";
    }    
}
