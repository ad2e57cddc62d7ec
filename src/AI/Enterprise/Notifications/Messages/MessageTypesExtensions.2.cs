/*
 * Maps each notification message class to a subscription key and exposes the set of registered
 * classes. A single static dictionary is built once, when the class is first used. It is keyed by
 * the class's simple name from nameof and holds the Type together with the key string. GetAllTypes
 * reads the Type half of each entry, and GetNotificationKey reads the key half for one name.
 * Neither method writes to the table. A class that is not listed is neither returned by
 * GetAllTypes nor given a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Notifications.Messages.ExternalAuth;
using AI.Enterprise.Notifications.Messages.Issue;
using AI.Enterprise.Notifications.Messages.IssueTracker;
using AI.Enterprise.Notifications.Messages.License;
using AI.Enterprise.Notifications.Messages.Logging;
using AI.Enterprise.Notifications.Messages.Mail;
using AI.Enterprise.Notifications.Messages.Permission;
using AI.Enterprise.Notifications.Messages.Project;
using AI.Enterprise.Notifications.Messages.Report;
using AI.Enterprise.Notifications.Messages.Role;
using AI.Enterprise.Notifications.Messages.Scan;
using AI.Enterprise.Notifications.Messages.ScanScheduler;
using AI.Enterprise.Notifications.Messages.ServerSettings;
using AI.Enterprise.Notifications.Messages.FileContent;

namespace AI.Enterprise.Notifications.Messages;

public static class MessageTypesExtensions
{
    /// <summary>
    /// Keys are short class names with no namespace, so two message classes with the same name in
    /// different namespaces cannot both be listed. A repeated key makes the initializer's Add
    /// throw, which surfaces as a TypeInitializationException on first use. Most entries derive the
    /// notification key by slicing off the last seven characters, the length of the Message suffix:
    /// ScanStartedMessage with [..^7] leaves ScanStarted. Entries with a literal key use a name
    /// outside that rule, such as LicenseExpirationMessage mapping to LicenseWillExpire. Renaming a
    /// class silently changes any derived key.
    /// </summary>
    private static readonly Dictionary<string, (Type MessageType, string MessageKey)> _typesMaps =
        new()
        {
            { nameof(ProjectCreatedMessage), (typeof(ProjectCreatedMessage), nameof(ProjectCreatedMessage)[..^7]) },
            { nameof(ProjectMemberPermissionChangeMessage), (typeof(ProjectMemberPermissionChangeMessage), "ProjectMembersChangePermission") },
            { nameof(ProjectRemovedMessage), (typeof(ProjectRemovedMessage), "ProjectDeleted") },
            { nameof(ProjectNameUpdatedMessage), (typeof(ProjectNameUpdatedMessage), nameof(ProjectNameUpdatedMessage)[..^7]) },

            { nameof(ProjectSourceUpdatingMessage), (typeof(ProjectSourceUpdatingMessage), nameof(ProjectSourceUpdatingMessage)[..^7]) },
            { nameof(ProjectSourceUpdatedMessage), (typeof(ProjectSourceUpdatedMessage), nameof(ProjectSourceUpdatedMessage)[..^7]) },
            { nameof(ProjectSourceErrorMessage), (typeof(ProjectSourceErrorMessage), nameof(ProjectSourceErrorMessage)[..^7]) },

            { nameof(ScanResultRemovedMessage), (typeof(ScanResultRemovedMessage), nameof(ScanResultRemovedMessage)[..^7]) },

            { nameof(ScanEnqueuedMessage), (typeof(ScanEnqueuedMessage), nameof(ScanEnqueuedMessage)[..^7]) },
            { nameof(ScanDequeuedMessage), (typeof(ScanDequeuedMessage), nameof(ScanDequeuedMessage)[..^7]) },
            { nameof(ScanStartedMessage), (typeof(ScanStartedMessage), nameof(ScanStartedMessage)[..^7]) },
            { nameof(ScanProgressMessage), (typeof(ScanProgressMessage), nameof(ScanProgressMessage)[..^7]) },
            { nameof(ScanCompletedMessage), (typeof(ScanCompletedMessage), nameof(ScanCompletedMessage)[..^7]) },
            { nameof(ScanPushedMessage), (typeof(ScanPushedMessage), nameof(ScanPushedMessage)[..^7]) },
            { nameof(ScanDeltaMessage), (typeof(ScanDeltaMessage), nameof(ScanDeltaMessage)[..^7]) },
            { nameof(IncrementalScanCheckInfoMessage), (typeof(IncrementalScanCheckInfoMessage), "IncrementalScanCheck") },

            { nameof(IssuesUpdatedMessage), (typeof(IssuesUpdatedMessage), nameof(IssuesUpdatedMessage)[..^7]) },

            { nameof(TicketLinkedToIssueMessage), (typeof(TicketLinkedToIssueMessage), nameof(TicketLinkedToIssueMessage)[..^7]) },
            { nameof(TicketUnlinkedFromIssueMessage), (typeof(TicketUnlinkedFromIssueMessage), nameof(TicketUnlinkedFromIssueMessage)[..^7]) },

            { nameof(StartChangingIssuesStatesMessage), (typeof(StartChangingIssuesStatesMessage), nameof(StartChangingIssuesStatesMessage)[..^7]) },
            { nameof(FinishChangingIssuesStatesMessage), (typeof(FinishChangingIssuesStatesMessage), nameof(FinishChangingIssuesStatesMessage)[..^7]) },
            { nameof(AuthProviderChangedMessage), (typeof(AuthProviderChangedMessage), nameof(AuthProviderChangedMessage)[..^7]) },
            { nameof(AuthProviderDeletedMessage), (typeof(AuthProviderDeletedMessage), nameof(AuthProviderDeletedMessage)[..^7]) },

            { nameof(LdapSyncFinishedMessage), (typeof(LdapSyncFinishedMessage), nameof(LdapSyncFinishedMessage)[..^7]) },

            { nameof(RoleCreatedMessage), (typeof(RoleCreatedMessage), nameof(RoleCreatedMessage)[..^7]) },
            { nameof(RoleUpdatedMessage), (typeof(RoleUpdatedMessage), nameof(RoleUpdatedMessage)[..^7]) },
            { nameof(RoleDeletedMessage), (typeof(RoleDeletedMessage), nameof(RoleDeletedMessage)[..^7]) },

            { nameof(ProjectSettingsChangedMessage), (typeof(ProjectSettingsChangedMessage), nameof(ProjectSettingsChangedMessage)[..^7]) },

            { nameof(IssueTrackerConnectionAddedMessage), (typeof(IssueTrackerConnectionAddedMessage), nameof(IssueTrackerConnectionAddedMessage)[..^7]) },
            { nameof(IssueTrackerConnectionDeletedMessage), (typeof(IssueTrackerConnectionDeletedMessage), nameof(IssueTrackerConnectionDeletedMessage)[..^7]) },
            { nameof(IssueTrackerConnectionChangedMessage), (typeof(IssueTrackerConnectionChangedMessage), nameof(IssueTrackerConnectionChangedMessage)[..^7]) },

            { nameof(LogSettingsChangedMessage), (typeof(LogSettingsChangedMessage), nameof(LogSettingsChangedMessage)[..^7]) },

            { nameof(ServerCertWillExpiredMessage), (typeof(ServerCertWillExpiredMessage), nameof(ServerCertWillExpiredMessage)[..^7]) },

            { nameof(LicenseChangedMessage), (typeof(LicenseChangedMessage), nameof(LicenseChangedMessage)[..^7]) },
            { nameof(LicenseExpirationMessage), (typeof(LicenseExpirationMessage), "LicenseWillExpire") },

            { nameof(ScanAgentRegisteredMessage), (typeof(ScanAgentRegisteredMessage), nameof(ScanAgentRegisteredMessage)[..^7]) },
            { nameof(ScanAgentDeletedMessage), (typeof(ScanAgentDeletedMessage), nameof(ScanAgentDeletedMessage)[..^7]) },
            { nameof(ScanAgentStatusChangedMessage), (typeof(ScanAgentStatusChangedMessage), nameof(ScanAgentStatusChangedMessage)[..^7]) },
            { nameof(StopAgentMessage), (typeof(StopAgentMessage), "ScanAgentStopped") },

            { nameof(GlobalMemberPermissionChangeMessage), (typeof(GlobalMemberPermissionChangeMessage), "GlobalMembersChangePermission") },

            { nameof(ReportGenerateProgressMessage), (typeof(ReportGenerateProgressMessage), nameof(ReportGenerateProgressMessage)[..^7]) },
            { nameof(ReportGenerateErrorMessage), (typeof(ReportGenerateErrorMessage), nameof(ReportGenerateErrorMessage)[..^7]) },
            { nameof(ReportGenerateFinishedMessage), (typeof(ReportGenerateFinishedMessage), nameof(ReportGenerateFinishedMessage)[..^7]) },
            { nameof(TestMailSendingResultMessage), (typeof(TestMailSendingResultMessage), nameof(TestMailSendingResultMessage)[..^7]) },
        };

    /// <summary>
    /// Gives one Type per table entry, in the dictionary's enumeration order, which is not a
    /// documented order.
    /// </summary>
    public static IReadOnlyCollection<Type> GetAllTypes()
    {
        // ToArray builds a new array on every call, so a caller that changes the result does not
        // touch the table.
        return _typesMaps.Select(x => x.Value.MessageType).ToArray();
    }

    /// <summary>
    /// Expects the simple class name, e.g. nameof(ScanStartedMessage), which yields ScanStarted.
    /// </summary>
    public static string GetNotificationKey(string messageTypeName)
    {
        // Uses the dictionary's default case-sensitive ordinal comparison, so scanStartedMessage
        // or a namespace-qualified name finds nothing. An unknown name returns string.Empty rather
        // than null or an exception. A null argument makes TryGetValue throw
        // ArgumentNullException.
        return _typesMaps.TryGetValue(messageTypeName, out var handlerData) ? handlerData.MessageKey : string.Empty;
    }
}
