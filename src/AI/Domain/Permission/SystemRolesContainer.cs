/*
 * A static, fixed map from each permission to the names of the built-in roles that hold it, plus
 * the list of those roles. TryGetRoleByPermission reads the map directly. TryGetRolePermissions
 * inverts the map by scanning every entry for a role name. Roles and permissions are linked only
 * through the shared name constants, so a role name that appears in no entry gets no permissions.
 * A permission that is missing from the map, or mapped to an empty array, belongs to no built-in
 * role.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Domain.Permission
{
    public static class SystemRolesContainer
    {
        /// <summary>
        /// Administrator appears in every non-empty entry of the map, so it holds every permission
        /// except the two mapped to empty arrays.
        /// </summary>
        public const string GlobalAdminRoleName = "Administrator";

        /// <summary>
        /// Private, yet listed in Roles and in many entries. It is a separate role from Auditor and
        /// appears only in read, view and LoadLogs permissions.
        /// </summary>
        private const string SystemAuditorRoleName = "System Auditor";

        /// <summary>
        /// Appears only in project permissions: ViewProject, ChangeVulnStatus,
        /// ChangeVulnStatusWithoutComment and DeleteScanResult.
        /// </summary>
        public const string AuditorRoleName = "Auditor";

        /// <summary>
        /// Holds CreateProject, CreateDisposableProject, ManageReportSettings, LoadLogs and most
        /// global read permissions, but not ReadAccessTokens, ReadLogSettings or
        /// ReadSystemProxySettings.
        /// </summary>
        public const string SecurityManagerRoleName = "Security Manager";

        /// <summary>
        /// Holds only project permissions: view, update, delete, membership, vulnerability status,
        /// scan result deletion, issue tracker tickets, scans and tags. It has neither project sync
        /// nor disposable projects.
        /// </summary>
        public const string ProjectManagerRoleName = "Project Manager";
        /// <summary>
        /// Private like System Auditor. This role can view projects, create and delete issue
        /// tracker tickets, and create disposable projects.
        /// </summary>
        private const string DeveloperRoleName = "Developer";

        /// <summary>
        /// The six built-in roles, each with only Name set. TryGetRolePermissions checks a name
        /// against this array before it searches the map.
        /// </summary>
        public static readonly Role[] Roles = new Role[]
        {
            new() {Name = GlobalAdminRoleName},
            new() {Name = SystemAuditorRoleName},
            new() {Name = SecurityManagerRoleName},
            new() {Name = AuditorRoleName},
            new() {Name = DeveloperRoleName},
            new() {Name = ProjectManagerRoleName}
        };

        /// <summary>
        /// Global entries follow a pattern: each Manage permission goes to Administrator alone,
        /// except ManageReportSettings, which also goes to Security Manager. Each Read permission
        /// goes to Administrator and System Auditor, and most also go to Security Manager. Project
        /// entries mix Project Manager, Auditor and Developer. WorkWithScanScheduler and
        /// SetAutoApprove map to empty arrays, so they exist in the map but belong to no role. The
        /// collection initializer calls Add, so a duplicated permission key would throw when the
        /// class is first used.
        /// </summary>
        private static readonly Dictionary<PermissionType, string[]> _permissionsWithRoles = new()
        {
            #region GLOBAL SYSTEM PERMISSIONS

            {
                PermissionType.CreateProject,
                new[]
                {
                    GlobalAdminRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageIssueTrackerIntegration,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadIssueTrackerIntegration,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageLicense,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadLicense,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageScanQueue,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadScanQueue,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.WorkWithScanScheduler,
                Array.Empty<string>()
            },

            {
                PermissionType.SetAutoApprove,
                Array.Empty<string>()
            },

            {
                PermissionType.ManageScanAgents,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadScanAgents,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageCustomRules,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadCustomRules,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageAccessTokens,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadAccessTokens,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName
                }
            },

            {
                PermissionType.ReadSSLCert,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName,
                }
            },

            {
                PermissionType.LoadLogs,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ReadLogSettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName
                }
            },

            {
                PermissionType.ManageLogSettings,
                new[]
                {
                    GlobalAdminRoleName
                }
            },

            {
                PermissionType.ManageSystemProxySettings,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadSystemProxySettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName
                }
            },

            {
                PermissionType.ManageMailProfileSettings,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadMailProfileSettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageReportSettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SecurityManagerRoleName
                }
            },
            {
                PermissionType.ReadReportSettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageSSOSettings,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadSSOSettings,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageUsers,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadUsers,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageRoles,
                new[]
                {
                    GlobalAdminRoleName
                }
            },
            {
                PermissionType.ReadRoles,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName,
                    SecurityManagerRoleName
                }
            },

            #endregion  

            #region PROJECT PERMISSIONS

            {
                PermissionType.ViewProject,
                new[]
                {
                    GlobalAdminRoleName,
                    AuditorRoleName,
                    DeveloperRoleName,
                    ProjectManagerRoleName,
                    SystemAuditorRoleName
                }
            },

            {
                PermissionType.UpdateProject,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.DeleteProject,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.ManageProjectMembership,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.ChangeVulnStatus,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName,
                    AuditorRoleName
                }
            },

            {
                PermissionType.DeleteScanResult,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName,
                    AuditorRoleName
                }
            },

            {
                PermissionType.DeleteIssueTrackerTicket,
                new[]
                {
                    GlobalAdminRoleName,
                    DeveloperRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.CreateIssueTrackerTicket,
                new[]
                {
                    GlobalAdminRoleName,
                    DeveloperRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.ManageScan,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName
                }
            },

            {
                PermissionType.ChangeVulnStatusWithoutComment,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName,
                    AuditorRoleName
                }
            },

            {
                PermissionType.CreateDisposableProject,
                new[]
                {
                    GlobalAdminRoleName,
                    DeveloperRoleName,
                    SecurityManagerRoleName
                }
            },

            {
                PermissionType.ManageProjectsSync,
                new[]
                {
                    GlobalAdminRoleName
                }
            },

            {
                PermissionType.ViewProjectsSync,
                new[]
                {
                    GlobalAdminRoleName,
                    SystemAuditorRoleName
                }
            },

            {
                PermissionType.ManageProjectTags,
                new[]
                {
                    GlobalAdminRoleName,
                    ProjectManagerRoleName
                }
            },

            #endregion
        };

        /// <summary>
        /// Returns the array stored in the map itself. For an unmapped permission it returns false
        /// and roles is null. For WorkWithScanScheduler or SetAutoApprove it returns true with an
        /// empty array.
        /// </summary>
        public static bool TryGetRoleByPermission(PermissionType permission, out string[] roles) => _permissionsWithRoles.TryGetValue(permission, out roles);

        /// <summary>
        /// Works in two steps. First, the name must equal a name in Roles, ignoring case; otherwise
        /// the result is false with null. Then every map entry whose array contains the name, again
        /// ignoring case, adds its key. Example: "developer" yields ViewProject,
        /// DeleteIssueTrackerTicket, CreateIssueTrackerTicket and CreateDisposableProject, in the
        /// dictionary's enumeration order.
        /// </summary>
        public static bool TryGetRolePermissions(string roleName, out PermissionType[] permissions)
        {
            // Assigned first because the out parameter needs a value on the early-return path.
            permissions = null;

            // Unknown names return false, while a known role returns true even if the scan finds
            // nothing, so callers can tell the two cases apart.
            if (!Roles.Any(x => string.Equals(x.Name, roleName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return false;
            }

            // Contains compares whole names, so "auditor" matches Auditor entries but not System
            // Auditor entries. Each call scans every entry.
            permissions = _permissionsWithRoles.Where(x => x.Value.Contains(roleName, StringComparer.InvariantCultureIgnoreCase))
                .Select(x => x.Key)
                .ToArray();

            return true;
        }
    }
}
