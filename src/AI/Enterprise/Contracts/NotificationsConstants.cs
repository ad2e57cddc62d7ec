/*
 * String names for the notification hub path, the values a client sends when connecting, and the
 * notifications and messages exchanged about projects, scans, issues, tickets, users, updates,
 * settings, issue trackers, licenses, agents and reports. All are const fields, so each using
 * assembly gets a copy of the value at compile time. Changing a value therefore means rebuilding
 * every consumer, and both sending and receiving code must use the exact same string. Several
 * values differ from their member names, so match on the value, not the name.
 */
namespace AI.Enterprise.Contracts
{
	public static class NotificationsConstants
	{
		/// <summary>
		/// The leading slash makes this a path from the server root rather than one relative to the
		/// current location.
		/// </summary>
		public const string NotificationsHubPath = "/notifications";

		/// <summary>
		/// Two header names are camel case, but access_token uses an underscore, so copy each one
		/// exactly as written.
		/// </summary>
		public const string ConnectedDateHeaderName = "connectedDate";
		public const string ClientIdHeaderName = "clientId";
		public const string AccessTokenHeaderName = "access_token";

		public const string TestMailSendingResultNotificationName = "TestMailSendingResult";

		public const string ProjectCreatedNotificationName = "ProjectCreated";
		public const string ProjectViewChangePermissionNotificationName = "ProjectViewChangePermission";
		public const string ProjectMembersChangePermissionNotificationName = "ProjectMembersChangePermission";
		public const string ProjectDeletedNotificationName = "ProjectDeleted";
		public const string ProjectUpdatedNotificationName = "ProjectUpdated";
		public const string ProjectNameUpdatedNotificationName = "ProjectNameUpdated";
		public const string ProjectFilePatternsUpdatedNotificationName = "ProjectFilePatternsUpdated";
		/// <summary>
		/// The value ends in Changed even though the member name does not, so listeners must use
		/// "ProjectsCountChanged".
		/// </summary>
		public const string ProjectsCountNotificationName = "ProjectsCountChanged";
		public const string ProjectSourceDeletedNotificationName = "ProjectSourceDeleted";
		public const string ProjectSourceUpdatingNotificationName = "ProjectSourceUpdating";
		public const string ProjectSourceUpdatedNotificationName = "ProjectSourceUpdated";
		public const string ProjectSourceErrorNotificationName = "ProjectSourceError";

		/// <summary>
		/// Each scan event's value is its member name without the NotificationName suffix, for
		/// example "ScanEnqueued".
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
		/// These values drop the Upserted that appears in the member names: "IssueMetadata" and
		/// "IssueDescription".
		/// </summary>
		public const string IssueMetadataUpsertedNotificationName = "IssueMetadata";
		public const string IssueDescriptionUpsertedNotificationName = "IssueDescription";
		public const string IssuesUpdatedNotificationName = "IssuesUpdated";

		public const string TicketLinkedToIssueNotificationName = "TicketLinkedToIssue";
		public const string TicketUnlinkedFromIssueNotificationName = "TicketUnlinkedFromIssue";

		#region Issues Bulk State changing
		/// <summary>
		/// Start and finish markers for a bulk change of issue states.
		/// </summary>
		public const string StartChangingIssuesStatesNotificationName = "StartChangingIssuesStates";
		public const string FinishChangingIssuesStatesNotificationName = "FinishChangingIssuesStates";
		#endregion Issues Bulk State changing

		public const string NeedSyncClientStateNotificationName = "NeedSyncClientState";
		public const string NeedUpdateConnectedDateNotificationName = "NeedUpdateConnectedDate";

		public const string SubscribeOnNotificationNotificationName = "SubscribeOnNotification";
		public const string UnsubscribeOnNotificationNotificationName = "UnsubscribeOnNotification";

		/// <summary>
		/// The member name says Notification twice, but the value is just "CacheReset".
		/// </summary>
		public const string CacheResetNotificationNotificationName = "CacheReset";

		public const string NeedRefreshTokenNotificationName = "NeedRefreshToken";

		public const string AuthProviderChangedNotificationName = "AuthProviderChanged";
		public const string AuthProviderDeletedNotificationName = "AuthProviderDeleted";

		public const string UserCreatedNotificationName = "UserCreated";
		public const string UserDeletedNotificationName = "UserDeleted";
		public const string UserBlockedNotificationName = "UserBlocked";
		public const string UserUnblockedNotificationName = "UserUnblocked";

		#region Backup & Update
		public const string UpdateStatusChangedNotificationName = "UpdateStatusChanged";
		public const string UpdateProgressChangedNotificationName = "UpdateProgressChanged";
		/// <summary>
		/// The member name lacks Uploaded, but the value is "NewVersionOfProductUploaded".
		/// </summary>
		public const string NewVersionOfProductNotificationName = "NewVersionOfProductUploaded";

		public const string NewPackageUploadedNotificationName = "NewPackageUploaded";
		#endregion Backup & Update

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

		#region Agent, ScanScheduler messages/Notifications
		/// <summary>
		/// Agent names end in Message rather than NotificationName. Each value is its member name
		/// without that suffix, for example "ScanAgentRegistered".
		/// </summary>
		public const string ScanAgentRegisteredMessage = "ScanAgentRegistered";
		public const string ScanAgentDeletedMessage = "ScanAgentDeleted";
		public const string ScanAgentStatusChangedMessage = "ScanAgentStatusChanged";
		#endregion Agent, ScanScheduler messages/Notifications

		public const string GlobalMembersChangePermissionNotificationName = "GlobalMembersChangePermission";

		#region Report Messages
		/// <summary>
		/// Report generation events for progress, error and completion. Each value is its member
		/// name without the NotificationName suffix.
		/// </summary>
		public const string ReportGenerateProgressNotificationName = "ReportGenerateProgress";
		public const string ReportGenerateErrorNotificationName = "ReportGenerateError";
		public const string ReportGenerateFinishedNotificationName = "ReportGenerateFinished";

		#endregion Report Messages
	}
}
