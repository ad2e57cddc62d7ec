namespace AI.Domain.Permission;

/// <summary>
/// Splits permissions into system-wide and agent-only sets; membership here decides whether a
/// permission is treated as global.
/// </summary>
public static class GlobalPermissionsContainer
{
    /// <summary>
    /// Comments record whether each permission has a counterpart on the project permissions page;
    /// three have none there beyond CreateProject, ReadSSLCert and the projects sync entries.
    /// </summary>
    private static readonly HashSet<PermissionType> _globalPermissionsContainer =
    [
        PermissionType.CreateProject, //Не имеет матчинга на странице прав проекта
        PermissionType.ReadSSLCert, //Не имеет матчинга на странице прав проекта
        PermissionType.LoadLogs, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageIssueTrackerIntegration, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadIssueTrackerIntegration, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageLicense, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadLicense, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageScanQueue, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadScanQueue, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageScanAgents, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadScanAgents, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageCustomRules, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadCustomRules, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageAccessTokens, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadAccessTokens, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadLogSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageLogSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageSystemProxySettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadSystemProxySettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageMailProfileSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadMailProfileSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageReportSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadReportSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageSSOSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadSSOSettings, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageUsers, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadUsers, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ManageRoles, //Имеет матчинг read permission на странице прав проекта
        PermissionType.ReadRoles, //Имеет матчинг read permission на странице прав проекта
        PermissionType.CreateDisposableProject, //Не имеет матчинга на странице прав проекта
        PermissionType.ManageProjectsSync, //Не имеет матчинга на странице прав проекта
        PermissionType.ViewProjectsSync, //Не имеет матчинга на странице прав проекта
    ];

    /// <summary>
    /// Permissions that belong only to agents; they are in neither the global nor the project set.
    /// </summary>
    private static readonly HashSet<PermissionType> _agentOnlyPermissionsContainer =
    [
        PermissionType.WorkWithScanScheduler,
        PermissionType.SetAutoApprove
    ];

    /// <summary>
    /// Maps each global manage permission to its matching view permission, for example ManageUsers
    /// to ReadUsers.
    /// </summary>
    private static readonly Dictionary<PermissionType, PermissionType> _editAndViewPermissions = new()
    {
        [PermissionType.ManageIssueTrackerIntegration] = PermissionType.ReadIssueTrackerIntegration,
        [PermissionType.ManageLicense] = PermissionType.ReadLicense,
        [PermissionType.ManageScanQueue] = PermissionType.ReadScanQueue,
        [PermissionType.ManageScanAgents] = PermissionType.ReadScanAgents,
        [PermissionType.ManageCustomRules] = PermissionType.ReadCustomRules,
        [PermissionType.ManageAccessTokens] = PermissionType.ReadAccessTokens,
        [PermissionType.ManageLogSettings] = PermissionType.ReadLogSettings,
        [PermissionType.ManageSystemProxySettings] = PermissionType.ReadSystemProxySettings,
        [PermissionType.ManageMailProfileSettings] = PermissionType.ReadMailProfileSettings,
        [PermissionType.ManageReportSettings] = PermissionType.ReadReportSettings,
        [PermissionType.ManageSSOSettings] = PermissionType.ReadSSOSettings,
        [PermissionType.ManageUsers] = PermissionType.ReadUsers,
        [PermissionType.ManageRoles] = PermissionType.ReadRoles,
        [PermissionType.ManageProjectsSync] = PermissionType.ViewProjectsSync,
    };

    /// <summary>
    /// Keeps only global permissions; duplicates in the input collapse in the resulting set.
    /// </summary>
    public static HashSet<PermissionType> FilterGlobalPermissions(this IEnumerable<PermissionType> allPermissions)
    {
        return allPermissions
            .Where(permission => _globalPermissionsContainer.Contains(permission))
            .ToHashSet();
    }

    public static bool IsGlobal(this PermissionType permissionType)
    {
        return _globalPermissionsContainer.Contains(permissionType);
    }

    public static bool IsAgentOnlyPermission(this PermissionType permission)
    {
        return _agentOnlyPermissionsContainer.Contains(permission);
    }

    /// <summary>
    /// Throws for non-global permissions; a global permission without a manage-to-view pair,
    /// including any Read permission itself, returns PermissionType.None.
    /// </summary>
    public static PermissionType GetGlobalViewPermission(this PermissionType permissionType)
    {
        if (!permissionType.IsGlobal())
            throw new ArgumentException("Permission is not global", nameof(permissionType));

        return _editAndViewPermissions.GetValueOrDefault(permissionType, PermissionType.None);
    }
}
