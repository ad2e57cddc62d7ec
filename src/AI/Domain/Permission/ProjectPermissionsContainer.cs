namespace AI.Domain.Permission;

public static class ProjectPermissionsContainer
{
    /// <summary>
    /// Permissions scoped to a single project; the comments mark those that can be granted for
    /// several projects only through the agent tray.
    /// </summary>
    private static readonly HashSet<PermissionType> _projectPermissionsContainer =
    [
        PermissionType.ViewProject, // Для нескольких проектов можно назначить только через трей агента
        PermissionType.DeleteProject, // Для нескольких проектов можно назначить только через трей агента
        PermissionType.ChangeVulnStatus, // Для нескольких проектов можно назначить только через трей агента
        PermissionType.DeleteScanResult, // Для нескольких проектов можно назначить только через трей агента
        PermissionType.UpdateProject, // Для нескольких проектов можно назначить только через трей агента
        PermissionType.ManageProjectMembership,
        PermissionType.DeleteIssueTrackerTicket,
        PermissionType.CreateIssueTrackerTicket,
        PermissionType.ManageScan,
        PermissionType.ChangeVulnStatusWithoutComment,
        PermissionType.ManageProjectTags
    ];

    /// <summary>
    /// Keeps only project-level permissions and removes duplicates.
    /// </summary>
    public static HashSet<PermissionType> FilterProjectPermissions(this IEnumerable<PermissionType> allPermissions)
    {
        return allPermissions
            .Where(permission => _projectPermissionsContainer.Contains(permission))
            .ToHashSet();
    }

    public static bool IsProject(this PermissionType permissionType)
    {
        return _projectPermissionsContainer.Contains(permissionType);
    }
}
