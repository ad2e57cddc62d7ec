/*
 * Compile-time string constants for a hub path, header and option names, and notification event
 * names. Const values are copied into referencing assemblies when those assemblies compile, so
 * changing a value means rebuilding every assembly that uses it. Renaming a constant leaves the
 * value unchanged.
 */
namespace AI.Enterprise.Notifications.Messages;

public static class NotificationsConstants
{
    /// <summary>
    /// Path value including its leading slash.
    /// </summary>
    public const string NotificationsHubPath = "/notifications";
    /// <summary>
    /// Literal key names for the client id, the cache option and the access token, spelled with
    /// exactly this casing and underscore form.
    /// </summary>
    public const string ClientIdHeaderName = "clientId";
    public const string CacheOptionName = "cache";
    public const string AccessTokenHeaderName = "access_token";

    /// <summary>
    /// From here on, each value is its constant name minus the NotificationName suffix, except
    /// where noted below.
    /// </summary>
    public const string ProjectCreatedNotificationName = "ProjectCreated";
    public const string ProjectMembersChangePermissionNotificationName = "ProjectMembersChangePermission";
    public const string ProjectDeletedNotificationName = "ProjectDeleted";
    public const string ProjectNameUpdatedNotificationName = "ProjectNameUpdated";

    public const string ProjectSourceUpdatingNotificationName = "ProjectSourceUpdating";
    public const string ProjectSourceUpdatedNotificationName = "ProjectSourceUpdated";
    public const string ProjectSourceErrorNotificationName = "ProjectSourceError";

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

    /// <summary>
    /// Singular and plural forms are distinct values, so each one needs its own entry; the same
    /// holds for the PmRule and PmRules names below.
    /// </summary>
    public const string SubscribeOnNotificationNotificationName = "SubscribeOnNotification";
    public const string SubscribeOnNotificationsNotificationName = "SubscribeOnNotifications";
    public const string UnsubscribeOnNotificationNotificationName = "UnsubscribeOnNotification";
    public const string UnsubscribeOnNotificationsNotificationName = "UnsubscribeOnNotifications";
    public const string NeedRefreshTokenNotificationName = "NeedRefreshToken";

    public const string AuthProviderChangedNotificationName = "AuthProviderChanged";
    public const string AuthProviderDeletedNotificationName = "AuthProviderDeleted";
    public const string LdapSyncFinishedNotificationName = "LdapSyncFinished";

    public const string RoleCreatedNotificationName = "RoleCreated";
    public const string RoleUpdatedNotificationName = "RoleUpdated";
    public const string RoleDeletedNotificationName = "RoleDeleted";

    public const string ProjectSettingsChangedNotificationName = "ProjectSettingsChanged";

    public const string IssueTrackerConnectionAddedNotificationName = "IssueTrackerConnectionAdded";
    public const string IssueTrackerConnectionDeletedNotificationName = "IssueTrackerConnectionDeleted";
    public const string IssueTrackerConnectionChangedNotificationName = "IssueTrackerConnectionChanged";

    public const string LogSettingsChangedNotificationName = "LogSettingsChanged";
    public const string ServerCertWillExpiredNotificationName = "ServerCertWillExpired";
    public const string LicenseChangedNotificationName = "LicenseChanged";
    /// <summary>
    /// Exception: the value LicenseWillExpire does not follow this constant's name, so search by
    /// value when tracing this event.
    /// </summary>
    public const string LicenseExpirationNotificationName = "LicenseWillExpire";

    /// <summary>
    /// These four end in MessageName rather than NotificationName, and their values drop that
    /// suffix.
    /// </summary>
    public const string ScanAgentRegisteredMessageName = "ScanAgentRegistered";
    public const string ScanAgentDeletedMessageName = "ScanAgentDeleted";
    public const string ScanAgentStatusChangedMessageName = "ScanAgentStatusChanged";
    public const string ScanAgentStoppedMessageName = "ScanAgentStopped";

    /// <summary>
    /// The line break is only for length; the value is the single string
    /// GlobalMembersChangePermission.
    /// </summary>
    public const string GlobalMembersChangePermissionNotificationName =
        "GlobalMembersChangePermission";

    public const string ReportGenerateProgressNotificationName = "ReportGenerateProgress";
    public const string ReportGenerateErrorNotificationName = "ReportGenerateError";
    public const string ReportGenerateFinishedNotificationName = "ReportGenerateFinished";
    public const string TestMailSendingResultNotificationName = "TestMailSendingResult";

    /// <summary>
    /// PmRuleCreated and PmRulesCreated, like the Updated pair, differ by one letter, so choose the
    /// singular or plural constant deliberately.
    /// </summary>
    public const string PmRuleCreatedNotificationName = "PmRuleCreated";
    public const string PmRulesCreatedNotificationName = "PmRulesCreated";
    public const string PmRuleDeletedNotificationName = "PmRuleDeleted";
    public const string PmRuleUpdatedNotificationName = "PmRuleUpdated";
    public const string PmRulesUpdatedNotificationName = "PmRulesUpdated";
    public const string PmRuleVulnTypeCreatedNotificationName = "PmRuleVulnTypeCreated";
    public const string PmRuleVulnTypeDeletedNotificationName = "PmRuleVulnTypeDeleted";
}
