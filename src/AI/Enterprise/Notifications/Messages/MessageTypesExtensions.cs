/*
 * Maps message class names to their Type and to a notification key string, through one static
 * table built once when the class is first used. The table is keyed by nameof, so each key is the
 * simple class name without its namespace. GetAllTypes lists the Type of every entry, and
 * GetNotificationKey turns a message type name into its notification key. A message class that has
 * no entry here is absent from both results.
 */
using AI.Enterprise.Notifications.Messages.Branch;
using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Notifications.Messages.ExternalAuth;
using AI.Enterprise.Notifications.Messages.IssueTracker;
using AI.Enterprise.Notifications.Messages.License;
using AI.Enterprise.Notifications.Messages.Logging;
using AI.Enterprise.Notifications.Messages.Permission;
using AI.Enterprise.Notifications.Messages.Project;
using AI.Enterprise.Notifications.Messages.Report;
using AI.Enterprise.Notifications.Messages.Role;
using AI.Enterprise.Notifications.Messages.Scan;
using AI.Enterprise.Notifications.Messages.ScanScheduler;
using AI.Enterprise.Notifications.Messages.ServerSettings;
using AI.Enterprise.Notifications.Messages.Mail;
using AI.Enterprise.Notifications.Messages.FileContent;
using AI.Enterprise.Notifications.Messages.Issue;

using System.Linq;

namespace AI.Enterprise.Notifications.Messages;

public static class MessageTypesExtensions
{
    /// <summary>
    /// Each entry ties a class name to its Type and a notification key. The key is written out by
    /// hand, not derived from the name: most keys are the class name minus the Message suffix, but
    /// some differ. For example, ProjectRemovedMessage maps to ProjectDeleted,
    /// LicenseExpirationMessage to LicenseWillExpire and StopAgentMessage to ScanAgentStopped.
    /// Renaming a class keeps its entry in step through nameof, while its notification key stays as
    /// written. Two entries with the same class name would make the initializer's Add throw, and
    /// the class would fail to initialize on first use.
    /// </summary>
    private static readonly Dictionary<string, (Type type, string notificationKey)> _typesMaps = new()
    {
        { nameof(ProjectCreatedMessage), (typeof(ProjectCreatedMessage), "ProjectCreated") },
        { nameof(ProjectMemberPermissionChangeMessage), (typeof(ProjectMemberPermissionChangeMessage), "ProjectMembersChangePermission") },
        { nameof(ProjectRemovedMessage), (typeof(ProjectRemovedMessage), "ProjectDeleted") },
        { nameof(ProjectNameUpdatedMessage), (typeof(ProjectNameUpdatedMessage), "ProjectNameUpdated") },
        { nameof(SourceUpdatingMessage), (typeof(SourceUpdatingMessage), "SourceUpdating") },
        { nameof(SourceUpdatedMessage), (typeof(SourceUpdatedMessage), "SourceUpdated") },
        { nameof(SourceErrorMessage), (typeof(SourceErrorMessage), "SourceError") },
        { nameof(ScanResultRemovedMessage), (typeof(ScanResultRemovedMessage), "ScanResultRemoved") },
        { nameof(ScanEnqueuedMessage), (typeof(ScanEnqueuedMessage), "ScanEnqueued") },
        { nameof(ScanDequeuedMessage), (typeof(ScanDequeuedMessage), "ScanDequeued") },
        { nameof(ScanStartedMessage), (typeof(ScanStartedMessage), "ScanStarted") },
        { nameof(ScanProgressMessage), (typeof(ScanProgressMessage), "ScanProgress") },
        { nameof(ScanCompletedMessage), (typeof(ScanCompletedMessage), "ScanCompleted") },
        { nameof(ScanPushedMessage), (typeof(ScanPushedMessage), "ScanPushed") },
        { nameof(ScanDeltaMessage), (typeof(ScanDeltaMessage), "ScanDelta") },
        { nameof(IncrementalScanCheckInfoMessage), (typeof(IncrementalScanCheckInfoMessage), "IncrementalScanCheck") },
        { nameof(IssuesUpdatedMessage), (typeof(IssuesUpdatedMessage), "IssuesUpdated") },
        { nameof(TicketLinkedToIssueMessage), (typeof(TicketLinkedToIssueMessage), "TicketLinkedToIssue") },
        { nameof(TicketUnlinkedFromIssueMessage), (typeof(TicketUnlinkedFromIssueMessage), "TicketUnlinkedFromIssue") },
        { nameof(StartChangingIssuesStatesMessage), (typeof(StartChangingIssuesStatesMessage), "StartChangingIssuesStates") },
        { nameof(FinishChangingIssuesStatesMessage), (typeof(FinishChangingIssuesStatesMessage), "FinishChangingIssuesStates") },
        { nameof(AuthProviderChangedMessage), (typeof(AuthProviderChangedMessage), "AuthProviderChanged") },
        { nameof(AuthProviderDeletedMessage), (typeof(AuthProviderDeletedMessage), "AuthProviderDeleted") },
        { nameof(LdapSyncFinishedMessage), (typeof(LdapSyncFinishedMessage), "LdapSyncFinished") },
        { nameof(RoleCreatedMessage), (typeof (RoleCreatedMessage), "RoleCreated") },
        { nameof(RoleUpdatedMessage), (typeof (RoleUpdatedMessage), "RoleUpdated") },
        { nameof(RoleDeletedMessage), (typeof (RoleDeletedMessage), "RoleDeleted") },
        { nameof(ProjectSettingsChangedMessage), (typeof (ProjectSettingsChangedMessage), "ProjectSettingsChanged") },
        { nameof(IssueTrackerConnectionAddedMessage), (typeof(IssueTrackerConnectionAddedMessage), "IssueTrackerConnectionAdded") },
        { nameof(IssueTrackerConnectionDeletedMessage), (typeof(IssueTrackerConnectionDeletedMessage), "IssueTrackerConnectionDeleted") },
        { nameof(IssueTrackerConnectionChangedMessage), (typeof(IssueTrackerConnectionChangedMessage), "IssueTrackerConnectionChanged") },
        { nameof(LogSettingsChangedMessage), (typeof(LogSettingsChangedMessage), "LogSettingsChanged") },
        { nameof(ServerCertWillExpiredMessage), (typeof(ServerCertWillExpiredMessage), "ServerCertWillExpired") },
        { nameof(LicenseChangedMessage), (typeof(LicenseChangedMessage), "LicenseChanged") },
        { nameof(LicenseExpirationMessage), (typeof(LicenseExpirationMessage), "LicenseWillExpire") },
        { nameof(ScanAgentRegisteredMessage), (typeof(ScanAgentRegisteredMessage), "ScanAgentRegistered") },
        { nameof(ScanAgentDeletedMessage), (typeof(ScanAgentDeletedMessage), "ScanAgentDeleted") },
        { nameof(ScanAgentStatusChangedMessage), (typeof(ScanAgentStatusChangedMessage), "ScanAgentStatusChanged") },
        { nameof(StopAgentMessage), (typeof(StopAgentMessage), "ScanAgentStopped") },
        { nameof(GlobalMemberPermissionChangeMessage), (typeof(GlobalMemberPermissionChangeMessage), "GlobalMembersChangePermission") },
        { nameof(ReportGenerateProgressMessage), (typeof(ReportGenerateProgressMessage), "ReportGenerateProgress") },
        { nameof(ReportGenerateErrorMessage), (typeof(ReportGenerateErrorMessage), "ReportGenerateError") },
        { nameof(ReportGenerateFinishedMessage), (typeof(ReportGenerateFinishedMessage), "ReportGenerateFinished") },
        { nameof(TestMailSendingResultMessage), (typeof(TestMailSendingResultMessage), "TestMailSendingResult") },
        { nameof(BranchCreatedMessage), (typeof(BranchCreatedMessage), "BranchCreated") },
        { nameof(BranchUpdatedMessage), (typeof(BranchUpdatedMessage), "BranchUpdated") },
        { nameof(BranchDeletedMessage), (typeof(BranchDeletedMessage), "BranchDeleted") },
        { nameof(BranchSetWorkingMessage), (typeof(BranchSetWorkingMessage), "BranchSetWorking") },
    };

    /// <summary>
    /// Builds a new array on each call by taking the Type from every table entry. Callers therefore
    /// get a snapshot they can keep or change without touching the table. The notification keys are
    /// left out of the result.
    /// </summary>
    public static IReadOnlyCollection<Type> GetAllTypes()
        => _typesMaps.Select(x => x.Value.type).ToArray();

    /// <summary>
    /// Uses the dictionary's default comparer, so the match is exact and case-sensitive and needs
    /// the simple class name: "ScanStartedMessage" gives "ScanStarted". An unregistered name, or
    /// one with a namespace prefix, yields string.Empty instead of an exception, so callers must
    /// check for the empty result. A null name makes TryGetValue throw ArgumentNullException.
    /// </summary>
    public static string GetNotificationKey(string messageTypeName)
        => _typesMaps.TryGetValue(messageTypeName, out (Type type, string notificationKey) result) ? result.notificationKey : string.Empty;
}
