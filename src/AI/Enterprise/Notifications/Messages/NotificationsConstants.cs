/*
 * Central string constants shared by the senders and receivers of notifications: an endpoint path,
 * three header or option names, and the event names clients listen for. Each is a C# const, so its
 * value is copied into every referencing assembly at compile time. Changing a value therefore
 * takes effect only after all dependents are rebuilt. The string values, not the constant names,
 * are what both sides must agree on.
 */
namespace AI.Enterprise.Notifications.Messages
{
    public static class NotificationsConstants
    {
        /// <summary>
        /// Path of the notification endpoint. Clients that build their URL from this value must
        /// match the server exactly.
        /// </summary>
        public const string NotificationsHubPath = "/notifications";
        /// <summary>
        /// Header name carrying a client identifier.
        /// </summary>
        public const string ClientIdHeaderName = "clientId";
        /// <summary>
        /// Option name, used alongside the header names above.
        /// </summary>
        public const string CacheOptionName = "cache";
        /// <summary>
        /// Header name under which an access token is passed.
        /// </summary>
        public const string AccessTokenHeaderName = "access_token";

        /// <summary>
        /// Event name strings below are matched as exact text. Renaming a constant is harmless, but
        /// editing a value breaks any listener that still uses the old text.
        /// </summary>
        public const string ProjectCreatedNotificationName = "ProjectCreated";
        public const string ProjectMembersChangePermissionNotificationName = "ProjectMembersChangePermission";
        public const string ProjectDeletedNotificationName = "ProjectDeleted";
        public const string ProjectNameUpdatedNotificationName = "ProjectNameUpdated";

        public const string SourceUpdatingNotificationName = "SourceUpdating";
        public const string SourceUpdatedNotificationName = "SourceUpdated";
        public const string SourceErrorNotificationName = "SourceError";

        public const string ScanResultRemovedNotificationName = "ScanResultRemoved";
        public const string ScanEnqueuedNotificationName = "ScanEnqueued";
        public const string ScanDequeuedNotificationName = "ScanDequeued";
        public const string ScanStartedNotificationName = "ScanStarted";
        public const string ScanProgressNotificationName = "ScanProgress";
        public const string ScanCompletedNotificationName = "ScanCompleted";
        public const string ScanPushedNotificationName = "ScanPushed";
        public const string ScanDeltaNotificationName = "ScanDelta";
        public const string IncrementalScanCheckNotificationName = "IncrementalScanCheck";

        public const string IssuesUpdatedNotificationName = "IssuesUpdated";

        public const string TicketLinkedToIssueNotificationName = "TicketLinkedToIssue";
        public const string TicketUnlinkedFromIssueNotificationName = "TicketUnlinkedFromIssue";
        public const string StartChangingIssuesStatesNotificationName = "StartChangingIssuesStates";
        public const string FinishChangingIssuesStatesNotificationName = "FinishChangingIssuesStates";

        #region Subscription On Notifications

        /// <summary>
        /// Names for subscribing and unsubscribing, in singular and plural forms. The singular and
        /// plural strings are distinct events, not aliases.
        /// </summary>
        public const string SubscribeOnNotificationNotificationName = "SubscribeOnNotification";
        public const string SubscribeOnNotificationsNotificationName = "SubscribeOnNotifications";
        public const string UnsubscribeOnNotificationNotificationName = "UnsubscribeOnNotification";
        public const string UnsubscribeOnNotificationsNotificationName = "UnsubscribeOnNotifications";

        #endregion

        #region Auth

        /// <summary>
        /// Event name sent when a token needs refreshing, alongside TokenRefreshMessage.
        /// </summary>
        public const string NeedRefreshTokenNotificationName = "NeedRefreshToken";

        #endregion

        /// <summary>
        /// The three events that follow pair with AuthProviderChangedMessage,
        /// AuthProviderDeletedMessage and LdapSyncFinishedMessage.
        /// </summary>
        public const string AuthProviderChangedNotificationName = "AuthProviderChanged";
        public const string AuthProviderDeletedNotificationName = "AuthProviderDeleted";
        public const string LdapSyncFinishedNotificationName = "LdapSyncFinished";

        #region Role

        public const string RoleCreatedNotificationName = "RoleCreated";
        public const string RoleUpdatedNotificationName = "RoleUpdated";
        public const string RoleDeletedNotificationName = "RoleDeleted";

        #endregion

        public const string ProjectSettingsChangedNotificationName = "ProjectSettingsChanged";
        public const string IssueTrackerConnectionAddedNotificationName = "IssueTrackerConnectionAdded";
        public const string IssueTrackerConnectionDeletedNotificationName = "IssueTrackerConnectionDeleted";
        public const string IssueTrackerConnectionChangedNotificationName = "IssueTrackerConnectionChanged";
        public const string LogSettingsChangedNotificationName = "LogSettingsChanged";
        public const string ServerCertWillExpiredNotificationName = "ServerCertWillExpired";
        public const string LicenseChangedNotificationName = "LicenseChanged";
        /// <summary>
        /// The constant name and its value differ: the event string sent is the value,
        /// LicenseWillExpire.
        /// </summary>
        public const string LicenseExpirationNotificationName = "LicenseWillExpire";

        /// <summary>
        /// These four constants end in MessageName rather than NotificationName, but they are used
        /// the same way as event name strings.
        /// </summary>
        public const string ScanAgentRegisteredMessageName = "ScanAgentRegistered";
        public const string ScanAgentDeletedMessageName = "ScanAgentDeleted";
        public const string ScanAgentStatusChangedMessageName = "ScanAgentStatusChanged";
        public const string ScanAgentStoppedMessageName = "ScanAgentStopped";
        public const string GlobalMembersChangePermissionNotificationName = "GlobalMembersChangePermission";
        public const string ReportGenerateProgressNotificationName = "ReportGenerateProgress";
        public const string ReportGenerateErrorNotificationName = "ReportGenerateError";
        public const string ReportGenerateFinishedNotificationName = "ReportGenerateFinished";
        public const string TestMailSendingResultNotificationName = "TestMailSendingResult";
        public const string PmRuleCreatedNotificationName = "PmRuleCreated";
        public const string PmRulesCreatedNotificationName = "PmRulesCreated";
        public const string PmRuleDeletedNotificationName = "PmRuleDeleted";
        public const string PmRuleUpdatedNotificationName = "PmRuleUpdated";
        public const string PmRulesUpdatedNotificationName = "PmRulesUpdated";
        public const string PmRuleVulnTypeCreatedNotificationName = "PmRuleVulnTypeCreated";
        public const string PmRuleVulnTypeDeletedNotificationName = "PmRuleVulnTypeDeleted";

        /// <summary>
        /// The four events below correspond to the BranchCreated, BranchUpdated, BranchDeleted and
        /// BranchSetWorking message classes.
        /// </summary>
        public const string BranchCreatedNotificationName = "BranchCreated";
        public const string BranchUpdatedNotificationName = "BranchUpdated";
        public const string BranchDeletedNotificationName = "BranchDeleted";
        public const string BranchSetWorkingNotificationName = "BranchSetWorking";
    }
}
